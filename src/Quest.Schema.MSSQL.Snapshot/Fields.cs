// The result sets of the catalog load scripts: one class per script, one typed field per column. A script's class also
// stands for the script itself where a loader takes it as its field indexes (the Instance).
using System;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
using Quest.Schema.Common.Snapshot.Structure;

namespace Quest.Schema.MSSQL.Snapshot.Fields
{
    /// <summary>
    /// Field indexes of the aggregate script. Each static Field pairs a CLR type with a column name
    /// string, which here always equals the field's own name. The assembly, the owner and the
    /// parent each come both as an int id and as a string name.
    /// </summary>
    public sealed class Aggregates : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Loaders that take field indexes are handed this one instance. The class holds no
        /// instance data, so the instance only serves the explicit interface members at the end of
        /// the class.
        /// </summary>
        public static readonly Aggregates Instance = new Aggregates();

        public static readonly Field<string, FieldIndexes> assembly = new Field<string, FieldIndexes>("assembly");
        public static readonly Field<string, FieldIndexes> assembly_class = new Field<string, FieldIndexes>("assembly_class");
        /// <summary>
        /// assembly_id is the int half of the assembly reference whose name is in assembly;
        /// assembly_is_user_defined travels with it as a bool.
        /// </summary>
        public static readonly Field<int, FieldIndexes> assembly_id = new Field<int, FieldIndexes>("assembly_id");
        public static readonly Field<bool, FieldIndexes> assembly_is_user_defined = new Field<bool, FieldIndexes>("assembly_is_user_defined");
        /// <summary>
        /// The owner comes as auth_principal (a name) and auth_principal_id (an int). These are the
        /// two forms the snapshot header's LoadType allows for references: ids in a full load,
        /// names in a granular load.
        /// </summary>
        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        /// <summary>
        /// id is the row's own object id, alongside the parent_id of the object that holds it.
        /// </summary>
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// The explicit members return the static fields. Code written against
        /// IFieldIndexesWithParentId or IFieldIndexesWithParent therefore reads the same Field
        /// objects as code naming Aggregates.parent_id directly.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Trigger event rows of the DDL trigger script: only event_type, event_order_type and
    /// parent_id. There is no id, name or parent name, so besides the trigger-events interface it
    /// offers only the parent-id one.
    /// </summary>
    public sealed class AllDDLTriggersEvents : IFieldIndexesWithParentId<FieldIndexes>, ITriggerEventsFieldIndexes
    {
        /// <summary>
        /// The instance that stands for this script wherever a loader takes its field indexes.
        /// </summary>
        public static readonly AllDDLTriggersEvents Instance = new AllDDLTriggersEvents();

        /// <summary>
        /// event_type is read as an int and event_order_type as a string;
        /// ITriggerEventsFieldIndexes exposes both.
        /// </summary>
        public static readonly Field<int, FieldIndexes> event_type = new Field<int, FieldIndexes>("event_type");
        public static readonly Field<string, FieldIndexes> event_order_type = new Field<string, FieldIndexes>("event_order_type");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");

        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        /// <summary>
        /// Mapping both event fields to ITriggerEventsFieldIndexes lets one reader handle this
        /// script and AllDMLTriggersEvents alike.
        /// </summary>
        Field<int, FieldIndexes> ITriggerEventsFieldIndexes.event_type => event_type;
        Field<string, FieldIndexes> ITriggerEventsFieldIndexes.event_order_type => event_order_type;
    }

    /// <summary>
    /// Has the same three columns and the same two interfaces as AllDDLTriggersEvents, but with its
    /// own Field instances created here.
    /// </summary>
    public sealed class AllDMLTriggersEvents : IFieldIndexesWithParentId<FieldIndexes>, ITriggerEventsFieldIndexes
    {
        /// <summary>
        /// Stands for the DML trigger events script when passed as field indexes.
        /// </summary>
        public static readonly AllDMLTriggersEvents Instance = new AllDMLTriggersEvents();

        public static readonly Field<int, FieldIndexes> event_type = new Field<int, FieldIndexes>("event_type");
        public static readonly Field<string, FieldIndexes> event_order_type = new Field<string, FieldIndexes>("event_order_type");
        /// <summary>
        /// parent_id is the only parent column; with no string parent column, this result set
        /// cannot refer to the parent by name.
        /// </summary>
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");

        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        /// <summary>
        /// These mappings return the static fields declared just above, not those of
        /// AllDDLTriggersEvents.
        /// </summary>
        Field<int, FieldIndexes> ITriggerEventsFieldIndexes.event_type => event_type;
        Field<string, FieldIndexes> ITriggerEventsFieldIndexes.event_order_type => event_order_type;
    }

    /// <summary>
    /// Assembly rows: clr_name, the is_system and is_visible flags and permission_set, plus owner,
    /// id, name and both parent forms.
    /// </summary>
    public sealed class Assemblies : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// With no instance state, this one object can be shared by every loader that reads the
        /// script.
        /// </summary>
        public static readonly Assemblies Instance = new Assemblies();

        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        public static readonly Field<string, FieldIndexes> clr_name = new Field<string, FieldIndexes>("clr_name");
        public static readonly Field<bool, FieldIndexes> is_system = new Field<bool, FieldIndexes>("is_system");
        public static readonly Field<bool, FieldIndexes> is_visible = new Field<bool, FieldIndexes>("is_visible");
        /// <summary>
        /// permission_set is read as a byte, and its codes are not interpreted here.
        /// </summary>
        public static readonly Field<byte, FieldIndexes> permission_set = new Field<byte, FieldIndexes>("permission_set");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// parent_id and parent reach the two parent interfaces through these members.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Rows that link a parent to another object: parent_id gives the row's parent, and ref_id with
    /// reference give the other end as an int and a string. There are no own id or name columns.
    /// </summary>
    public sealed class AssemblyDependencies : IFieldIndexesWithParentId<FieldIndexes>
    {
        /// <summary>
        /// Passed as this script's field indexes.
        /// </summary>
        public static readonly AssemblyDependencies Instance = new AssemblyDependencies();

        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        /// <summary>
        /// ref_id and reference form an id-and-name pair, like parent_id and parent elsewhere, but
        /// neither is mapped to an interface.
        /// </summary>
        public static readonly Field<int, FieldIndexes> ref_id = new Field<int, FieldIndexes>("ref_id");
        public static readonly Field<string, FieldIndexes> reference = new Field<string, FieldIndexes>("reference");

        /// <summary>
        /// Only IFieldIndexesWithParentId is implemented, because there is no parent string column
        /// to offer IFieldIndexesWithParent.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
    }

    /// <summary>
    /// Assembly file rows: content as bytes, with id, name and both parent forms.
    /// </summary>
    public sealed class AssemblyFiles : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the assembly file script.
        /// </summary>
        public static readonly AssemblyFiles Instance = new AssemblyFiles();

        /// <summary>
        /// content is typed byte[], the only binary column of this script.
        /// </summary>
        public static readonly Field<byte[], FieldIndexes> content = new Field<byte[], FieldIndexes>("content");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// The interface members forward to parent_id and parent, so generic loaders find the
        /// parent without naming AssemblyFiles.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// CLR DDL trigger rows: the assembly reference, assembly_class and assembly_method, the
    /// EXECUTE AS principal as name and id, and is_disabled.
    /// </summary>
    public sealed class CLRDDLTriggers : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance handed to loaders for this script.
        /// </summary>
        public static readonly CLRDDLTriggers Instance = new CLRDDLTriggers();

        public static readonly Field<string, FieldIndexes> assembly = new Field<string, FieldIndexes>("assembly");
        public static readonly Field<string, FieldIndexes> assembly_class = new Field<string, FieldIndexes>("assembly_class");
        public static readonly Field<int, FieldIndexes> assembly_id = new Field<int, FieldIndexes>("assembly_id");
        public static readonly Field<bool, FieldIndexes> assembly_is_user_defined = new Field<bool, FieldIndexes>("assembly_is_user_defined");
        /// <summary>
        /// assembly_method comes with assembly_class, so these rows carry a method as well as a
        /// class, unlike Aggregates.
        /// </summary>
        public static readonly Field<string, FieldIndexes> assembly_method = new Field<string, FieldIndexes>("assembly_method");
        /// <summary>
        /// execute_principal and execute_principal_id are the name and id of the EXECUTE AS
        /// principal. This script has no owner pair.
        /// </summary>
        public static readonly Field<string, FieldIndexes> execute_principal = new Field<string, FieldIndexes>("execute_principal");
        public static readonly Field<int, FieldIndexes> execute_principal_id = new Field<int, FieldIndexes>("execute_principal_id");
        public static readonly Field<bool, FieldIndexes> is_disabled = new Field<bool, FieldIndexes>("is_disabled");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Explicit members expose parent_id and parent to loaders written against the parent
        /// interfaces.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// CLR DML trigger rows: the CLRDDLTriggers columns plus is_instead_of and
    /// is_not_for_replication.
    /// </summary>
    public sealed class CLRDMLTriggers : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Stands for the CLR DML trigger script as field indexes.
        /// </summary>
        public static readonly CLRDMLTriggers Instance = new CLRDMLTriggers();

        public static readonly Field<string, FieldIndexes> assembly = new Field<string, FieldIndexes>("assembly");
        public static readonly Field<string, FieldIndexes> assembly_class = new Field<string, FieldIndexes>("assembly_class");
        public static readonly Field<int, FieldIndexes> assembly_id = new Field<int, FieldIndexes>("assembly_id");
        public static readonly Field<bool, FieldIndexes> assembly_is_user_defined = new Field<bool, FieldIndexes>("assembly_is_user_defined");
        public static readonly Field<string, FieldIndexes> assembly_method = new Field<string, FieldIndexes>("assembly_method");
        public static readonly Field<string, FieldIndexes> execute_principal = new Field<string, FieldIndexes>("execute_principal");
        public static readonly Field<int, FieldIndexes> execute_principal_id = new Field<int, FieldIndexes>("execute_principal_id");
        public static readonly Field<bool, FieldIndexes> is_disabled = new Field<bool, FieldIndexes>("is_disabled");
        /// <summary>
        /// is_instead_of and is_not_for_replication are the two bool columns the CLR DDL trigger
        /// script lacks.
        /// </summary>
        public static readonly Field<bool, FieldIndexes> is_instead_of = new Field<bool, FieldIndexes>("is_instead_of");
        public static readonly Field<bool, FieldIndexes> is_not_for_replication = new Field<bool, FieldIndexes>("is_not_for_replication");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings as in the other scripts that carry both parent forms.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// CLR function rows: assembly, class and method; an owner and an EXECUTE AS principal, each as
    /// name and id; null_on_null_input and type.
    /// </summary>
    public sealed class CLRFunctions : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance used as this script's field indexes.
        /// </summary>
        public static readonly CLRFunctions Instance = new CLRFunctions();

        public static readonly Field<string, FieldIndexes> assembly = new Field<string, FieldIndexes>("assembly");
        public static readonly Field<string, FieldIndexes> assembly_class = new Field<string, FieldIndexes>("assembly_class");
        public static readonly Field<int, FieldIndexes> assembly_id = new Field<int, FieldIndexes>("assembly_id");
        public static readonly Field<bool, FieldIndexes> assembly_is_user_defined = new Field<bool, FieldIndexes>("assembly_is_user_defined");
        public static readonly Field<string, FieldIndexes> assembly_method = new Field<string, FieldIndexes>("assembly_method");
        /// <summary>
        /// The owner pair and the EXECUTE AS pair are separate columns, so one row can give both
        /// principals.
        /// </summary>
        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        public static readonly Field<string, FieldIndexes> execute_principal = new Field<string, FieldIndexes>("execute_principal");
        public static readonly Field<int, FieldIndexes> execute_principal_id = new Field<int, FieldIndexes>("execute_principal_id");
        /// <summary>
        /// null_on_null_input is a bool that the CLR procedure script does not have.
        /// </summary>
        public static readonly Field<bool, FieldIndexes> null_on_null_input = new Field<bool, FieldIndexes>("null_on_null_input");
        /// <summary>
        /// type is a string column, and its codes are not interpreted here.
        /// </summary>
        public static readonly Field<string, FieldIndexes> type = new Field<string, FieldIndexes>("type");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// These members route the parent interfaces to parent_id and parent.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// CLR procedure rows: the CLRFunctions columns without null_on_null_input and type.
    /// </summary>
    public sealed class CLRProcedures : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Passed where a loader expects the CLR procedure script's field indexes.
        /// </summary>
        public static readonly CLRProcedures Instance = new CLRProcedures();

        public static readonly Field<string, FieldIndexes> assembly = new Field<string, FieldIndexes>("assembly");
        public static readonly Field<string, FieldIndexes> assembly_class = new Field<string, FieldIndexes>("assembly_class");
        public static readonly Field<int, FieldIndexes> assembly_id = new Field<int, FieldIndexes>("assembly_id");
        public static readonly Field<bool, FieldIndexes> assembly_is_user_defined = new Field<bool, FieldIndexes>("assembly_is_user_defined");
        public static readonly Field<string, FieldIndexes> assembly_method = new Field<string, FieldIndexes>("assembly_method");
        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        /// <summary>
        /// The EXECUTE AS principal as name and id, beside the owner pair above.
        /// </summary>
        public static readonly Field<string, FieldIndexes> execute_principal = new Field<string, FieldIndexes>("execute_principal");
        public static readonly Field<int, FieldIndexes> execute_principal_id = new Field<int, FieldIndexes>("execute_principal_id");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent interfaces resolve to this class's own parent_id and parent.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// CLR type rows: assembly and class, owner, is_binary_ordered and is_fixed_length, and the id,
    /// is_table_type and is_system fields that ITypesFieldIndexes asks for.
    /// </summary>
    public sealed class CLRTypes : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>, ITypesFieldIndexes
    {
        /// <summary>
        /// Shared instance for the CLR type script.
        /// </summary>
        public static readonly CLRTypes Instance = new CLRTypes();

        public static readonly Field<string, FieldIndexes> assembly = new Field<string, FieldIndexes>("assembly");
        public static readonly Field<string, FieldIndexes> assembly_class = new Field<string, FieldIndexes>("assembly_class");
        public static readonly Field<int, FieldIndexes> assembly_id = new Field<int, FieldIndexes>("assembly_id");
        public static readonly Field<bool, FieldIndexes> assembly_is_user_defined = new Field<bool, FieldIndexes>("assembly_is_user_defined");
        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        /// <summary>
        /// is_binary_ordered and is_fixed_length are bool columns that SQLTypes does not have.
        /// </summary>
        public static readonly Field<bool, FieldIndexes> is_binary_ordered = new Field<bool, FieldIndexes>("is_binary_ordered");
        public static readonly Field<bool, FieldIndexes> is_fixed_length = new Field<bool, FieldIndexes>("is_fixed_length");
        /// <summary>
        /// id, is_table_type and is_system are the three fields exposed through ITypesFieldIndexes
        /// below.
        /// </summary>
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<bool, FieldIndexes> is_table_type = new Field<bool, FieldIndexes>("is_table_type");
        public static readonly Field<bool, FieldIndexes> is_system = new Field<bool, FieldIndexes>("is_system");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
        /// <summary>
        /// ITypesFieldIndexes gets this class's id, is_table_type and is_system, just as SQLTypes
        /// maps its own, so one types reader can take either script.
        /// </summary>
        Field<int, FieldIndexes> ITypesFieldIndexes.id => id;
        Field<bool, FieldIndexes> ITypesFieldIndexes.is_table_type => is_table_type;
        Field<bool, FieldIndexes> ITypesFieldIndexes.is_system => is_system;
    }

    /// <summary>
    /// Check constraint rows: body plus the flags is_disabled, is_filetable_constraint,
    /// is_not_for_replication, is_not_trusted and is_system_named.
    /// </summary>
    public sealed class Checks : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Stands for the check script when passed as field indexes.
        /// </summary>
        public static readonly Checks Instance = new Checks();

        /// <summary>
        /// body is the condition text. A bare condition is not a whole statement, which is the case
        /// GetObjectIdentifiers handles with its token walk.
        /// </summary>
        public static readonly Field<string, FieldIndexes> body = new Field<string, FieldIndexes>("body");
        public static readonly Field<bool, FieldIndexes> is_disabled = new Field<bool, FieldIndexes>("is_disabled");
        public static readonly Field<bool, FieldIndexes> is_filetable_constraint = new Field<bool, FieldIndexes>("is_filetable_constraint");
        public static readonly Field<bool, FieldIndexes> is_not_for_replication = new Field<bool, FieldIndexes>("is_not_for_replication");
        public static readonly Field<bool, FieldIndexes> is_not_trusted = new Field<bool, FieldIndexes>("is_not_trusted");
        public static readonly Field<bool, FieldIndexes> is_system_named = new Field<bool, FieldIndexes>("is_system_named");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings for the generic loaders.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Column rows: body, collation, nullability and other flags, type facets, identity seed and
    /// increment, and references to a default, a rule, a type and an XML schema collection, each
    /// given by id, name and owner.
    /// </summary>
    public sealed class Columns : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance loaders take for the column script.
        /// </summary>
        public static readonly Columns Instance = new Columns();

        /// <summary>
        /// body is text, like the body columns of Checks and DRIDefaults.
        /// </summary>
        public static readonly Field<string, FieldIndexes> body = new Field<string, FieldIndexes>("body");
        public static readonly Field<string, FieldIndexes> collation = new Field<string, FieldIndexes>("collation");
        /// <summary>
        /// A default reference comes in three columns: default_id, default_name and default_owner.
        /// The rule, type and XML collection references follow the same id, name and owner pattern.
        /// </summary>
        public static readonly Field<int, FieldIndexes> default_id = new Field<int, FieldIndexes>("default_id");
        public static readonly Field<string, FieldIndexes> default_name = new Field<string, FieldIndexes>("default_name");
        public static readonly Field<string, FieldIndexes> default_owner = new Field<string, FieldIndexes>("default_owner");
        /// <summary>
        /// increment and seed are typed object, so their values reach the reader without conversion
        /// to one CLR type.
        /// </summary>
        public static readonly Field<object, FieldIndexes> increment = new Field<object, FieldIndexes>("increment");
        public static readonly Field<bool, FieldIndexes> is_nullable = new Field<bool, FieldIndexes>("is_nullable");
        public static readonly Field<bool, FieldIndexes> is_persisted = new Field<bool, FieldIndexes>("is_persisted");
        public static readonly Field<bool, FieldIndexes> is_replicated = new Field<bool, FieldIndexes>("is_replicated");
        public static readonly Field<bool, FieldIndexes> is_rowguidcol = new Field<bool, FieldIndexes>("is_rowguidcol");
        public static readonly Field<bool, FieldIndexes> is_xml_document = new Field<bool, FieldIndexes>("is_xml_document");
        /// <summary>
        /// length is a short, while precision and scale are bytes.
        /// </summary>
        public static readonly Field<short, FieldIndexes> length = new Field<short, FieldIndexes>("length");
        public static readonly Field<byte, FieldIndexes> precision = new Field<byte, FieldIndexes>("precision");
        public static readonly Field<int, FieldIndexes> rule_id = new Field<int, FieldIndexes>("rule_id");
        public static readonly Field<string, FieldIndexes> rule_name = new Field<string, FieldIndexes>("rule_name");
        public static readonly Field<string, FieldIndexes> rule_owner = new Field<string, FieldIndexes>("rule_owner");
        public static readonly Field<byte, FieldIndexes> scale = new Field<byte, FieldIndexes>("scale");
        public static readonly Field<object, FieldIndexes> seed = new Field<object, FieldIndexes>("seed");
        /// <summary>
        /// system_type_id is a byte, beside the int type_id of the type reference.
        /// </summary>
        public static readonly Field<byte, FieldIndexes> system_type_id = new Field<byte, FieldIndexes>("system_type_id");
        public static readonly Field<string, FieldIndexes> type = new Field<string, FieldIndexes>("type");
        public static readonly Field<int, FieldIndexes> type_id = new Field<int, FieldIndexes>("type_id");
        public static readonly Field<string, FieldIndexes> type_name = new Field<string, FieldIndexes>("type_name");
        public static readonly Field<string, FieldIndexes> type_owner = new Field<string, FieldIndexes>("type_owner");
        public static readonly Field<int, FieldIndexes> xml_collection_id = new Field<int, FieldIndexes>("xml_collection_id");
        public static readonly Field<string, FieldIndexes> xml_collection_name = new Field<string, FieldIndexes>("xml_collection_name");
        public static readonly Field<string, FieldIndexes> xml_collection_owner = new Field<string, FieldIndexes>("xml_collection_owner");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Both parent interfaces resolve to the column script's own fields.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Default constraint rows: body, is_filetable_constraint and is_system_named, with id, name
    /// and both parent forms.
    /// </summary>
    public sealed class DRIDefaults : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the default constraint script.
        /// </summary>
        public static readonly DRIDefaults Instance = new DRIDefaults();

        /// <summary>
        /// body holds the default's text as a string.
        /// </summary>
        public static readonly Field<string, FieldIndexes> body = new Field<string, FieldIndexes>("body");
        public static readonly Field<bool, FieldIndexes> is_filetable_constraint = new Field<bool, FieldIndexes>("is_filetable_constraint");
        public static readonly Field<bool, FieldIndexes> is_system_named = new Field<bool, FieldIndexes>("is_system_named");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings, the same members as in Checks.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Asymmetric key rows: algorithm, key_length, public_key, pvt_key_encription_type, sha_cash
    /// and the owner pair.
    /// </summary>
    public sealed class DatabaseAsymmetricKeys : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Passed as this script's field indexes.
        /// </summary>
        public static readonly DatabaseAsymmetricKeys Instance = new DatabaseAsymmetricKeys();

        public static readonly Field<string, FieldIndexes> algorithm = new Field<string, FieldIndexes>("algorithm");
        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        /// <summary>
        /// key_length is an int.
        /// </summary>
        public static readonly Field<int, FieldIndexes> key_length = new Field<int, FieldIndexes>("key_length");
        /// <summary>
        /// public_key and, two fields down, sha_cash are the byte[] columns of this script.
        /// </summary>
        public static readonly Field<byte[], FieldIndexes> public_key = new Field<byte[], FieldIndexes>("public_key");
        public static readonly Field<string, FieldIndexes> pvt_key_encription_type = new Field<string, FieldIndexes>("pvt_key_encription_type");
        public static readonly Field<byte[], FieldIndexes> sha_cash = new Field<byte[], FieldIndexes>("sha_cash");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// The interface members forward to parent_id and parent.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Certificate rows: serial number, issuer, subject, start and expiry dates,
    /// is_active_for_begin_dialog, pvt_key_encription_type, sha_cash and the owner pair.
    /// </summary>
    public sealed class DatabaseCertificates : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance handed to loaders for the certificate script.
        /// </summary>
        public static readonly DatabaseCertificates Instance = new DatabaseCertificates();

        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        public static readonly Field<string, FieldIndexes> cert_serial_number = new Field<string, FieldIndexes>("cert_serial_number");
        /// <summary>
        /// expiry_date and start_date are read as DateTime.
        /// </summary>
        public static readonly Field<DateTime, FieldIndexes> expiry_date = new Field<DateTime, FieldIndexes>("expiry_date");
        public static readonly Field<bool, FieldIndexes> is_active_for_begin_dialog = new Field<bool, FieldIndexes>("is_active_for_begin_dialog");
        public static readonly Field<string, FieldIndexes> issuer_name = new Field<string, FieldIndexes>("issuer_name");
        public static readonly Field<string, FieldIndexes> pvt_key_encription_type = new Field<string, FieldIndexes>("pvt_key_encription_type");
        /// <summary>
        /// sha_cash is byte[], as in DatabaseAsymmetricKeys.
        /// </summary>
        public static readonly Field<byte[], FieldIndexes> sha_cash = new Field<byte[], FieldIndexes>("sha_cash");
        public static readonly Field<DateTime, FieldIndexes> start_date = new Field<DateTime, FieldIndexes>("start_date");
        public static readonly Field<string, FieldIndexes> subject = new Field<string, FieldIndexes>("subject");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings for generic loaders.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Database principal rows: type, authentication_type, default language and schema, is_system,
    /// without_login_option and win_principal. References to an asymmetric key, a certificate, a
    /// login and an owner each come as name and id.
    /// </summary>
    public sealed class DatabasePrincipals : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Stands for the database principal script as field indexes.
        /// </summary>
        public static readonly DatabasePrincipals Instance = new DatabasePrincipals();

        /// <summary>
        /// asymmetric_key with asymmetric_key_id, certificate with certificate_id, and login_name
        /// with login_id are name-and-id pairs. The messages
        /// LoadAsymmetricKeyForDatabasePrincipalFailed, LoadCertificateForDatabasePrincipalFailed
        /// and LoadLoginForDatabasePrincipalFailed each report an {Id} for such a principal.
        /// </summary>
        public static readonly Field<string, FieldIndexes> asymmetric_key = new Field<string, FieldIndexes>("asymmetric_key");
        public static readonly Field<int, FieldIndexes> asymmetric_key_id = new Field<int, FieldIndexes>("asymmetric_key_id");
        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        /// <summary>
        /// authentication_type is an int code, not interpreted here.
        /// </summary>
        public static readonly Field<int, FieldIndexes> authentication_type = new Field<int, FieldIndexes>("authentication_type");
        public static readonly Field<string, FieldIndexes> certificate = new Field<string, FieldIndexes>("certificate");
        public static readonly Field<int, FieldIndexes> certificate_id = new Field<int, FieldIndexes>("certificate_id");
        public static readonly Field<string, FieldIndexes> default_language = new Field<string, FieldIndexes>("default_language");
        public static readonly Field<string, FieldIndexes> default_schema = new Field<string, FieldIndexes>("default_schema");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<bool, FieldIndexes> is_system = new Field<bool, FieldIndexes>("is_system");
        public static readonly Field<int, FieldIndexes> login_id = new Field<int, FieldIndexes>("login_id");
        public static readonly Field<string, FieldIndexes> login_name = new Field<string, FieldIndexes>("login_name");
        public static readonly Field<string, FieldIndexes> type = new Field<string, FieldIndexes>("type");
        public static readonly Field<string, FieldIndexes> win_principal = new Field<string, FieldIndexes>("win_principal");
        public static readonly Field<bool, FieldIndexes> without_login_option = new Field<bool, FieldIndexes>("without_login_option");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Explicit members expose the parent fields through both parent interfaces.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Alias rows: the aliased database principal as database_principal and database_principal_id,
    /// plus name, id and both parent forms.
    /// </summary>
    public sealed class DatabasePrincipalsAliases : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the alias script.
        /// </summary>
        public static readonly DatabasePrincipalsAliases Instance = new DatabasePrincipalsAliases();

        public static readonly Field<string, FieldIndexes> database_principal = new Field<string, FieldIndexes>("database_principal");
        /// <summary>
        /// database_principal_id is the int half of the database_principal pair.
        /// </summary>
        public static readonly Field<int, FieldIndexes> database_principal_id = new Field<int, FieldIndexes>("database_principal_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings for this script.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Extended property rows: obj_class, minor_id, name and value, plus id and parents. The class
    /// implements IFieldIndexesWithClass together with IFieldIndexesWithMinorId.
    /// </summary>
    public sealed class ExtendedProperties : IFieldIndexesWithMinorId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>, IFieldIndexesWithClass<FieldIndexes>
    {
        /// <summary>
        /// The instance used as this script's field indexes.
        /// </summary>
        public static readonly ExtendedProperties Instance = new ExtendedProperties();

        public static readonly Field<int, FieldIndexes> minor_id = new Field<int, FieldIndexes>("minor_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        /// <summary>
        /// obj_class is an int read through IFieldIndexesWithClass, and its codes are not
        /// interpreted here.
        /// </summary>
        public static readonly Field<int, FieldIndexes> obj_class = new Field<int, FieldIndexes>("obj_class");
        /// <summary>
        /// value is typed object, so it is read without a fixed CLR type.
        /// </summary>
        public static readonly Field<object, FieldIndexes> value = new Field<object, FieldIndexes>("value");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// IFieldIndexesWithParentId is not in the base list, yet its member is implemented
        /// explicitly. C# allows that only when a listed interface inherits it, so parent_id here
        /// serves three interfaces through one field.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        /// <summary>
        /// minor_id serves both IFieldIndexesWithMinorId and, below, IFieldIndexesWithClass.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithMinorId<FieldIndexes>.minor_id => minor_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
        /// <summary>
        /// IFieldIndexesWithClass gets the same obj_class, parent_id and minor_id statics the other
        /// interfaces use, so all views of a row agree.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithClass<FieldIndexes>.obj_class => obj_class;
        Field<int, FieldIndexes> IFieldIndexesWithClass<FieldIndexes>.parent_id => parent_id;
        Field<int, FieldIndexes> IFieldIndexesWithClass<FieldIndexes>.minor_id => minor_id;
    }

    /// <summary>
    /// Federated column rows: column_id and distribution_name, with id, name and both parent forms.
    /// </summary>
    public sealed class FederatedColumns : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Passed where a loader expects this script's field indexes.
        /// </summary>
        public static readonly FederatedColumns Instance = new FederatedColumns();

        /// <summary>
        /// column_id refers by int only, and distribution_name is a string with no id beside it.
        /// </summary>
        public static readonly Field<int, FieldIndexes> column_id = new Field<int, FieldIndexes>("column_id");
        public static readonly Field<string, FieldIndexes> distribution_name = new Field<string, FieldIndexes>("distribution_name");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Federation distribution member rows: distr_name and range_low, with id, name and both parent
    /// forms.
    /// </summary>
    public sealed class FederationDistributionMembers : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The shared instance for this script.
        /// </summary>
        public static readonly FederationDistributionMembers Instance = new FederationDistributionMembers();

        public static readonly Field<string, FieldIndexes> distr_name = new Field<string, FieldIndexes>("distr_name");
        /// <summary>
        /// range_low is typed object, like the other value columns of these scripts.
        /// </summary>
        public static readonly Field<object, FieldIndexes> range_low = new Field<object, FieldIndexes>("range_low");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Explicit members hand parent_id and parent to the parent interfaces.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Federation distribution rows: length, system_type_id, type, and a type reference by id, name
    /// and owner.
    /// </summary>
    public sealed class FederationDistributions : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Stands for this script as field indexes.
        /// </summary>
        public static readonly FederationDistributions Instance = new FederationDistributions();

        /// <summary>
        /// length is a short and system_type_id a byte, the same field types Columns uses for them.
        /// </summary>
        public static readonly Field<short, FieldIndexes> length = new Field<short, FieldIndexes>("length");
        public static readonly Field<byte, FieldIndexes> system_type_id = new Field<byte, FieldIndexes>("system_type_id");
        public static readonly Field<string, FieldIndexes> type = new Field<string, FieldIndexes>("type");
        public static readonly Field<int, FieldIndexes> type_id = new Field<int, FieldIndexes>("type_id");
        public static readonly Field<string, FieldIndexes> type_name = new Field<string, FieldIndexes>("type_name");
        public static readonly Field<string, FieldIndexes> type_owner = new Field<string, FieldIndexes>("type_owner");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Federation rows carry only the four common columns: id, parent_id, name and parent.
    /// </summary>
    public sealed class Federations : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance loaders take for the federation script.
        /// </summary>
        public static readonly Federations Instance = new Federations();

        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Even with no other columns, both parent interfaces are implemented, so the generic
        /// parent lookups work on this script too.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Filegroup rows: is_default, is_read_only and type, with id, name and both parent forms.
    /// </summary>
    public sealed class Filegroups : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the filegroup script.
        /// </summary>
        public static readonly Filegroups Instance = new Filegroups();

        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<bool, FieldIndexes> is_default = new Field<bool, FieldIndexes>("is_default");
        public static readonly Field<bool, FieldIndexes> is_read_only = new Field<bool, FieldIndexes>("is_read_only");
        /// <summary>
        /// type is a string code, not interpreted here.
        /// </summary>
        public static readonly Field<string, FieldIndexes> type = new Field<string, FieldIndexes>("type");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Foreign key rows: delete and update actions, state flags, the referenced index by id and
    /// name, and the referenced object by id, name and owner.
    /// </summary>
    public sealed class ForeignKeys : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Passed as the foreign key script's field indexes.
        /// </summary>
        public static readonly ForeignKeys Instance = new ForeignKeys();

        /// <summary>
        /// delete_ref_action and update_ref_action are bytes, and their codes are not interpreted
        /// here.
        /// </summary>
        public static readonly Field<byte, FieldIndexes> delete_ref_action = new Field<byte, FieldIndexes>("delete_ref_action");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<bool, FieldIndexes> is_disabled = new Field<bool, FieldIndexes>("is_disabled");
        public static readonly Field<bool, FieldIndexes> is_filetable_constraint = new Field<bool, FieldIndexes>("is_filetable_constraint");
        public static readonly Field<bool, FieldIndexes> is_not_for_replication = new Field<bool, FieldIndexes>("is_not_for_replication");
        public static readonly Field<bool, FieldIndexes> is_not_trusted = new Field<bool, FieldIndexes>("is_not_trusted");
        public static readonly Field<bool, FieldIndexes> is_system_named = new Field<bool, FieldIndexes>("is_system_named");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        /// <summary>
        /// The referenced index comes as ref_index_id and ref_index_name; the referenced object
        /// comes as ref_object_id, ref_object_name and ref_object_owner.
        /// </summary>
        public static readonly Field<int, FieldIndexes> ref_index_id = new Field<int, FieldIndexes>("ref_index_id");
        public static readonly Field<string, FieldIndexes> ref_index_name = new Field<string, FieldIndexes>("ref_index_name");
        public static readonly Field<int, FieldIndexes> ref_object_id = new Field<int, FieldIndexes>("ref_object_id");
        public static readonly Field<string, FieldIndexes> ref_object_name = new Field<string, FieldIndexes>("ref_object_name");
        public static readonly Field<string, FieldIndexes> ref_object_owner = new Field<string, FieldIndexes>("ref_object_owner");
        public static readonly Field<byte, FieldIndexes> update_ref_action = new Field<byte, FieldIndexes>("update_ref_action");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Explicit members route the parent interfaces to this script's fields.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Foreign key column rows: ref_id, the referenced object by id, name and owner, and
    /// ref_object_column, the referenced column by name only.
    /// </summary>
    public sealed class ForeignKeysColumns : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance used for the foreign key column script.
        /// </summary>
        public static readonly ForeignKeysColumns Instance = new ForeignKeysColumns();

        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> ref_id = new Field<int, FieldIndexes>("ref_id");
        public static readonly Field<string, FieldIndexes> ref_object = new Field<string, FieldIndexes>("ref_object");
        /// <summary>
        /// ref_object_column is a string with no id beside it. The EmptyForeignKeyReferencedColumns
        /// option concerns keys whose referenced column is not given.
        /// </summary>
        public static readonly Field<string, FieldIndexes> ref_object_column = new Field<string, FieldIndexes>("ref_object_column");
        public static readonly Field<int, FieldIndexes> ref_object_id = new Field<int, FieldIndexes>("ref_object_id");
        public static readonly Field<string, FieldIndexes> ref_object_owner = new Field<string, FieldIndexes>("ref_object_owner");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Full-text catalog rows: the data space by id and name, is_accent_sensitivity_on, is_default,
    /// path and the owner pair.
    /// </summary>
    public sealed class FullTextCatalogs : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the catalog script.
        /// </summary>
        public static readonly FullTextCatalogs Instance = new FullTextCatalogs();

        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        public static readonly Field<string, FieldIndexes> data_space = new Field<string, FieldIndexes>("data_space");
        public static readonly Field<int, FieldIndexes> data_space_id = new Field<int, FieldIndexes>("data_space_id");
        public static readonly Field<bool, FieldIndexes> is_accent_sensitivity_on = new Field<bool, FieldIndexes>("is_accent_sensitivity_on");
        public static readonly Field<bool, FieldIndexes> is_default = new Field<bool, FieldIndexes>("is_default");
        /// <summary>
        /// path is a string column.
        /// </summary>
        public static readonly Field<string, FieldIndexes> path = new Field<string, FieldIndexes>("path");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// The interface members forward to parent_id and parent.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Full-text index column rows: language_lcid and statistical_semantics, both ints, with id,
    /// name and both parent forms.
    /// </summary>
    public sealed class FullTextIndexColumns : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Stands for this script as field indexes.
        /// </summary>
        public static readonly FullTextIndexColumns Instance = new FullTextIndexColumns();

        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        /// <summary>
        /// language_lcid is an int locale id, and statistical_semantics is also read as an int.
        /// </summary>
        public static readonly Field<int, FieldIndexes> language_lcid = new Field<int, FieldIndexes>("language_lcid");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<int, FieldIndexes> statistical_semantics = new Field<int, FieldIndexes>("statistical_semantics");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Full-text index rows: background_updateindex, change_tracking and is_enabled, plus
    /// references to a data space, a catalog and a stoplist, each as id and name.
    /// </summary>
    public sealed class FullTextIndexes : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance loaders take for the full-text index script.
        /// </summary>
        public static readonly FullTextIndexes Instance = new FullTextIndexes();

        public static readonly Field<bool, FieldIndexes> background_updateindex = new Field<bool, FieldIndexes>("background_updateindex");
        public static readonly Field<string, FieldIndexes> change_tracking = new Field<string, FieldIndexes>("change_tracking");
        public static readonly Field<string, FieldIndexes> data_space = new Field<string, FieldIndexes>("data_space");
        public static readonly Field<int, FieldIndexes> data_space_id = new Field<int, FieldIndexes>("data_space_id");
        /// <summary>
        /// fulltext_catalog with fulltext_catalog_id, and stoplist_name with stoplist_id, follow
        /// the name-and-id pattern of the other references.
        /// </summary>
        public static readonly Field<string, FieldIndexes> fulltext_catalog = new Field<string, FieldIndexes>("fulltext_catalog");
        public static readonly Field<int, FieldIndexes> fulltext_catalog_id = new Field<int, FieldIndexes>("fulltext_catalog_id");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<bool, FieldIndexes> is_enabled = new Field<bool, FieldIndexes>("is_enabled");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<int, FieldIndexes> stoplist_id = new Field<int, FieldIndexes>("stoplist_id");
        public static readonly Field<string, FieldIndexes> stoplist_name = new Field<string, FieldIndexes>("stoplist_name");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Full-text stoplist rows: the owner pair, with id, name and both parent forms.
    /// </summary>
    public sealed class FullTextStopLists : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the stoplist script.
        /// </summary>
        public static readonly FullTextStopLists Instance = new FullTextStopLists();

        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Explicit members hand parent_id and parent to the parent interfaces.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Full-text stopword rows: language_lcid, with id, name and both parent forms.
    /// </summary>
    public sealed class FullTextStopWords : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Passed as the stopword script's field indexes.
        /// </summary>
        public static readonly FullTextStopWords Instance = new FullTextStopWords();

        public static readonly Field<int, FieldIndexes> language_lcid = new Field<int, FieldIndexes>("language_lcid");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Indexed column rows: is_descending, is_included_column and partition_ordinal, with a
    /// minor_id besides the parent. Implementing IFieldIndexesWithMinorId brings
    /// IFieldIndexesWithParentId with it.
    /// </summary>
    public sealed class IndexedColumns : IFieldIndexesWithMinorId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance used for the indexed column script.
        /// </summary>
        public static readonly IndexedColumns Instance = new IndexedColumns();

        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<bool, FieldIndexes> is_descending = new Field<bool, FieldIndexes>("is_descending");
        public static readonly Field<bool, FieldIndexes> is_included_column = new Field<bool, FieldIndexes>("is_included_column");
        /// <summary>
        /// partition_ordinal is a byte.
        /// </summary>
        public static readonly Field<byte, FieldIndexes> partition_ordinal = new Field<byte, FieldIndexes>("partition_ordinal");
        /// <summary>
        /// minor_id is the int exposed through IFieldIndexesWithMinorId.
        /// </summary>
        public static readonly Field<int, FieldIndexes> minor_id = new Field<int, FieldIndexes>("minor_id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// parent_id, minor_id and parent are each mapped explicitly to their interface.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<int, FieldIndexes> IFieldIndexesWithMinorId<FieldIndexes>.minor_id => minor_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Index rows: lock and padding options, fill_factor, filter_definition, ignore_dup_key,
    /// is_clustered, is_disabled, is_unique and no_stats_recompute, type, the XML and spatial index
    /// types, and the data space by id, name and type.
    /// </summary>
    public sealed class IndexesScript : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Stands for the index script wherever field indexes are taken.
        /// </summary>
        public static readonly IndexesScript Instance = new IndexesScript();

        public static readonly Field<bool, FieldIndexes> allow_page_locks = new Field<bool, FieldIndexes>("allow_page_locks");
        public static readonly Field<bool, FieldIndexes> allow_row_locks = new Field<bool, FieldIndexes>("allow_row_locks");
        public static readonly Field<string, FieldIndexes> data_space = new Field<string, FieldIndexes>("data_space");
        public static readonly Field<int, FieldIndexes> data_space_id = new Field<int, FieldIndexes>("data_space_id");
        /// <summary>
        /// data_space_type sits beside data_space and data_space_id, so the data space comes with
        /// its kind as a string.
        /// </summary>
        public static readonly Field<string, FieldIndexes> data_space_type = new Field<string, FieldIndexes>("data_space_type");
        /// <summary>
        /// fill_factor is a byte.
        /// </summary>
        public static readonly Field<byte, FieldIndexes> fill_factor = new Field<byte, FieldIndexes>("fill_factor");
        public static readonly Field<string, FieldIndexes> filter_definition = new Field<string, FieldIndexes>("filter_definition");
        public static readonly Field<bool, FieldIndexes> ignore_dup_key = new Field<bool, FieldIndexes>("ignore_dup_key");
        public static readonly Field<bool, FieldIndexes> is_clustered = new Field<bool, FieldIndexes>("is_clustered");
        public static readonly Field<bool, FieldIndexes> is_disabled = new Field<bool, FieldIndexes>("is_disabled");
        public static readonly Field<bool, FieldIndexes> is_padded = new Field<bool, FieldIndexes>("is_padded");
        public static readonly Field<bool, FieldIndexes> is_unique = new Field<bool, FieldIndexes>("is_unique");
        public static readonly Field<bool, FieldIndexes> no_stats_recompute = new Field<bool, FieldIndexes>("no_stats_recompute");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        /// <summary>
        /// primary_xml_index_id refers by int only.
        /// </summary>
        public static readonly Field<int, FieldIndexes> primary_xml_index_id = new Field<int, FieldIndexes>("primary_xml_index_id");
        public static readonly Field<int, FieldIndexes> spatial_index_type = new Field<int, FieldIndexes>("spatial_index_type");
        public static readonly Field<string, FieldIndexes> type = new Field<string, FieldIndexes>("type");
        public static readonly Field<string, FieldIndexes> xml_index_type = new Field<string, FieldIndexes>("xml_index_type");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Key constraint rows: index_id, is_filetable_constraint, is_system_named and type, with id,
    /// name and both parent forms.
    /// </summary>
    public sealed class Keys : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the key script.
        /// </summary>
        public static readonly Keys Instance = new Keys();

        /// <summary>
        /// index_id refers by int, with no name column beside it.
        /// </summary>
        public static readonly Field<int, FieldIndexes> index_id = new Field<int, FieldIndexes>("index_id");
        public static readonly Field<bool, FieldIndexes> is_filetable_constraint = new Field<bool, FieldIndexes>("is_filetable_constraint");
        public static readonly Field<bool, FieldIndexes> is_system_named = new Field<bool, FieldIndexes>("is_system_named");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> type = new Field<string, FieldIndexes>("type");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// The interface members forward to parent_id and parent.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Object body rows: body text with its ansi_nulls and quoted_identifier settings, encrypted,
    /// schemabound, null_on_null_input, type and the EXECUTE AS principal, with a minor_id besides
    /// the parent.
    /// </summary>
    public sealed class ObjectBodies : IFieldIndexesWithMinorId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance loaders take for the object body script.
        /// </summary>
        public static readonly ObjectBodies Instance = new ObjectBodies();

        public static readonly Field<bool, FieldIndexes> ansi_nulls = new Field<bool, FieldIndexes>("ansi_nulls");
        /// <summary>
        /// body is text of the kind GetBodyDoc parses for EXECUTE AS literals and table-function
        /// columns. LoadObjectBodyFailed_ObjectBroken is the message for a body that is not given.
        /// </summary>
        public static readonly Field<string, FieldIndexes> body = new Field<string, FieldIndexes>("body");
        public static readonly Field<bool, FieldIndexes> encrypted = new Field<bool, FieldIndexes>("encrypted");
        /// <summary>
        /// execute_principal and execute_principal_id give the EXECUTE AS principal by name and id.
        /// </summary>
        public static readonly Field<string, FieldIndexes> execute_principal = new Field<string, FieldIndexes>("execute_principal");
        public static readonly Field<int, FieldIndexes> execute_principal_id = new Field<int, FieldIndexes>("execute_principal_id");
        /// <summary>
        /// minor_id is reached through IFieldIndexesWithMinorId.
        /// </summary>
        public static readonly Field<int, FieldIndexes> minor_id = new Field<int, FieldIndexes>("minor_id");
        public static readonly Field<bool, FieldIndexes> null_on_null_input = new Field<bool, FieldIndexes>("null_on_null_input");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<bool, FieldIndexes> quoted_identifier = new Field<bool, FieldIndexes>("quoted_identifier");
        public static readonly Field<bool, FieldIndexes> schemabound = new Field<bool, FieldIndexes>("schemabound");
        public static readonly Field<string, FieldIndexes> type = new Field<string, FieldIndexes>("type");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Three explicit mappings expose parent_id, minor_id and parent.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<int, FieldIndexes> IFieldIndexesWithMinorId<FieldIndexes>.minor_id => minor_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Parameter rows: default_value with has_default_value, is_xml_document, type facets, and
    /// references to a type and an XML schema collection, each by id, name and owner.
    /// </summary>
    public sealed class Parameters : IFieldIndexesWithMinorId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Passed as the parameter script's field indexes.
        /// </summary>
        public static readonly Parameters Instance = new Parameters();

        /// <summary>
        /// default_value is typed object, and has_default_value is a separate bool column.
        /// </summary>
        public static readonly Field<object, FieldIndexes> default_value = new Field<object, FieldIndexes>("default_value");
        public static readonly Field<bool, FieldIndexes> has_default_value = new Field<bool, FieldIndexes>("has_default_value");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<bool, FieldIndexes> is_xml_document = new Field<bool, FieldIndexes>("is_xml_document");
        public static readonly Field<short, FieldIndexes> length = new Field<short, FieldIndexes>("length");
        /// <summary>
        /// minor_id is read through IFieldIndexesWithMinorId.
        /// </summary>
        public static readonly Field<int, FieldIndexes> minor_id = new Field<int, FieldIndexes>("minor_id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<byte, FieldIndexes> precision = new Field<byte, FieldIndexes>("precision");
        public static readonly Field<byte, FieldIndexes> scale = new Field<byte, FieldIndexes>("scale");
        public static readonly Field<byte, FieldIndexes> system_type_id = new Field<byte, FieldIndexes>("system_type_id");
        public static readonly Field<string, FieldIndexes> type = new Field<string, FieldIndexes>("type");
        public static readonly Field<int, FieldIndexes> type_id = new Field<int, FieldIndexes>("type_id");
        public static readonly Field<string, FieldIndexes> type_name = new Field<string, FieldIndexes>("type_name");
        public static readonly Field<string, FieldIndexes> type_owner = new Field<string, FieldIndexes>("type_owner");
        public static readonly Field<int, FieldIndexes> xml_collection_id = new Field<int, FieldIndexes>("xml_collection_id");
        public static readonly Field<string, FieldIndexes> xml_collection_name = new Field<string, FieldIndexes>("xml_collection_name");
        public static readonly Field<string, FieldIndexes> xml_collection_owner = new Field<string, FieldIndexes>("xml_collection_owner");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent and minor-id mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<int, FieldIndexes> IFieldIndexesWithMinorId<FieldIndexes>.minor_id => minor_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Partition function rows: count_created_partition, side_boundary and type, with id, name and
    /// both parent forms.
    /// </summary>
    public sealed class PartitionFunctions : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the partition function script.
        /// </summary>
        public static readonly PartitionFunctions Instance = new PartitionFunctions();

        public static readonly Field<int, FieldIndexes> count_created_partition = new Field<int, FieldIndexes>("count_created_partition");
        /// <summary>
        /// side_boundary is a bool.
        /// </summary>
        public static readonly Field<bool, FieldIndexes> side_boundary = new Field<bool, FieldIndexes>("side_boundary");
        public static readonly Field<string, FieldIndexes> type = new Field<string, FieldIndexes>("type");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Partition function parameter rows: collation, length, precision, scale and type_id.
    /// </summary>
    public sealed class PartitionParameters : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance used for this script.
        /// </summary>
        public static readonly PartitionParameters Instance = new PartitionParameters();

        public static readonly Field<string, FieldIndexes> collation = new Field<string, FieldIndexes>("collation");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<short, FieldIndexes> length = new Field<short, FieldIndexes>("length");
        public static readonly Field<byte, FieldIndexes> precision = new Field<byte, FieldIndexes>("precision");
        public static readonly Field<byte, FieldIndexes> scale = new Field<byte, FieldIndexes>("scale");
        /// <summary>
        /// type_id is an int with no type name or owner column, unlike Parameters.
        /// </summary>
        public static readonly Field<int, FieldIndexes> type_id = new Field<int, FieldIndexes>("type_id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// The interface members forward to parent_id and parent.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Partition range rows: value, with a minor_id besides the parent.
    /// </summary>
    public sealed class PartitionRanges : IFieldIndexesWithMinorId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Stands for the partition range script as field indexes.
        /// </summary>
        public static readonly PartitionRanges Instance = new PartitionRanges();

        /// <summary>
        /// value is typed object.
        /// </summary>
        public static readonly Field<object, FieldIndexes> value = new Field<object, FieldIndexes>("value");
        public static readonly Field<int, FieldIndexes> minor_id = new Field<int, FieldIndexes>("minor_id");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent and minor-id mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<int, FieldIndexes> IFieldIndexesWithMinorId<FieldIndexes>.minor_id => minor_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Partition scheme rows: the function by name and id.
    /// </summary>
    public sealed class PartitionSchemes : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the partition scheme script.
        /// </summary>
        public static readonly PartitionSchemes Instance = new PartitionSchemes();

        public static readonly Field<string, FieldIndexes> function = new Field<string, FieldIndexes>("function");
        /// <summary>
        /// function_id is the int half of the function reference.
        /// </summary>
        public static readonly Field<int, FieldIndexes> function_id = new Field<int, FieldIndexes>("function_id");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Partition scheme filegroup rows: the filegroup by name, id and type.
    /// </summary>
    public sealed class PartitionSchemesFileGroups : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Passed where a loader expects this script's field indexes.
        /// </summary>
        public static readonly PartitionSchemesFileGroups Instance = new PartitionSchemesFileGroups();

        public static readonly Field<string, FieldIndexes> filegroup = new Field<string, FieldIndexes>("filegroup");
        public static readonly Field<int, FieldIndexes> filegroup_id = new Field<int, FieldIndexes>("filegroup_id");
        /// <summary>
        /// filegroup_type is a string code.
        /// </summary>
        public static readonly Field<string, FieldIndexes> filegroup_type = new Field<string, FieldIndexes>("filegroup_type");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Explicit members expose parent_id and parent.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Partition rows: data_compression, with minor_id.
    /// </summary>
    public sealed class Partitions : IFieldIndexesWithMinorId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance loaders take for the partition script.
        /// </summary>
        public static readonly Partitions Instance = new Partitions();

        /// <summary>
        /// data_compression is a byte, and its codes are not interpreted here.
        /// </summary>
        public static readonly Field<byte, FieldIndexes> data_compression = new Field<byte, FieldIndexes>("data_compression");
        public static readonly Field<int, FieldIndexes> minor_id = new Field<int, FieldIndexes>("minor_id");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent and minor-id mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<int, FieldIndexes> IFieldIndexesWithMinorId<FieldIndexes>.minor_id => minor_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Permission rows: action, state, columns_array, grantor and holder by name and id, and
    /// obj_class with minor_id. Like ExtendedProperties, it implements IFieldIndexesWithClass.
    /// </summary>
    public sealed class Permissions : IFieldIndexesWithMinorId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>, IFieldIndexesWithClass<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the permission script.
        /// </summary>
        public static readonly Permissions Instance = new Permissions();

        public static readonly Field<string, FieldIndexes> action = new Field<string, FieldIndexes>("action");
        /// <summary>
        /// columns_array is byte[].
        /// </summary>
        public static readonly Field<byte[], FieldIndexes> columns_array = new Field<byte[], FieldIndexes>("columns_array");
        /// <summary>
        /// grantor with grantor_id, and holder with holder_id, are the name-and-id pairs.
        /// LoadGrantorPrincipalFailed is the message about a grantor that is not loaded.
        /// </summary>
        public static readonly Field<string, FieldIndexes> grantor = new Field<string, FieldIndexes>("grantor");
        public static readonly Field<int, FieldIndexes> grantor_id = new Field<int, FieldIndexes>("grantor_id");
        public static readonly Field<string, FieldIndexes> holder = new Field<string, FieldIndexes>("holder");
        public static readonly Field<int, FieldIndexes> holder_id = new Field<int, FieldIndexes>("holder_id");
        public static readonly Field<int, FieldIndexes> minor_id = new Field<int, FieldIndexes>("minor_id");
        /// <summary>
        /// obj_class is the int exposed through IFieldIndexesWithClass.
        /// </summary>
        public static readonly Field<int, FieldIndexes> obj_class = new Field<int, FieldIndexes>("obj_class");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> state = new Field<string, FieldIndexes>("state");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// IFieldIndexesWithParentId is implemented without being listed, so a listed interface
        /// must inherit it.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<int, FieldIndexes> IFieldIndexesWithMinorId<FieldIndexes>.minor_id => minor_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
        /// <summary>
        /// IFieldIndexesWithClass gets the same obj_class, parent_id and minor_id statics as the
        /// other views, so they agree on every row.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithClass<FieldIndexes>.obj_class => obj_class;
        Field<int, FieldIndexes> IFieldIndexesWithClass<FieldIndexes>.parent_id => parent_id;
        Field<int, FieldIndexes> IFieldIndexesWithClass<FieldIndexes>.minor_id => minor_id;
    }

    /// <summary>
    /// Role member rows carry only id, name, parent_id and parent.
    /// </summary>
    public sealed class RoleMembers : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Stands for the role member script as field indexes.
        /// </summary>
        public static readonly RoleMembers Instance = new RoleMembers();

        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Rule and default rows: type, with id, name and both parent forms.
    /// </summary>
    public sealed class RulesAndDefaults : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance used for this script.
        /// </summary>
        public static readonly RulesAndDefaults Instance = new RulesAndDefaults();

        /// <summary>
        /// type is a string, and its codes are not interpreted here.
        /// </summary>
        public static readonly Field<string, FieldIndexes> type = new Field<string, FieldIndexes>("type");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// The interface members forward to parent_id and parent.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// SQL DDL trigger rows: body with ansi_nulls, quoted_identifier and encrypted, the EXECUTE AS
    /// principal pair, and is_disabled.
    /// </summary>
    public sealed class SQLDDLTriggers : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the SQL DDL trigger script.
        /// </summary>
        public static readonly SQLDDLTriggers Instance = new SQLDDLTriggers();

        public static readonly Field<bool, FieldIndexes> ansi_nulls = new Field<bool, FieldIndexes>("ansi_nulls");
        /// <summary>
        /// body is carried in this script itself, while SQLDMLTriggers has no body column.
        /// </summary>
        public static readonly Field<string, FieldIndexes> body = new Field<string, FieldIndexes>("body");
        public static readonly Field<bool, FieldIndexes> encrypted = new Field<bool, FieldIndexes>("encrypted");
        public static readonly Field<string, FieldIndexes> execute_principal = new Field<string, FieldIndexes>("execute_principal");
        public static readonly Field<int, FieldIndexes> execute_principal_id = new Field<int, FieldIndexes>("execute_principal_id");
        public static readonly Field<bool, FieldIndexes> is_disabled = new Field<bool, FieldIndexes>("is_disabled");
        public static readonly Field<bool, FieldIndexes> quoted_identifier = new Field<bool, FieldIndexes>("quoted_identifier");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// SQL DML trigger rows: is_disabled, is_instead_of and is_not_for_replication, with id, name
    /// and both parent forms. There are no body or EXECUTE AS columns.
    /// </summary>
    public sealed class SQLDMLTriggers : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Passed as this script's field indexes.
        /// </summary>
        public static readonly SQLDMLTriggers Instance = new SQLDMLTriggers();

        public static readonly Field<bool, FieldIndexes> is_disabled = new Field<bool, FieldIndexes>("is_disabled");
        public static readonly Field<bool, FieldIndexes> is_instead_of = new Field<bool, FieldIndexes>("is_instead_of");
        public static readonly Field<bool, FieldIndexes> is_not_for_replication = new Field<bool, FieldIndexes>("is_not_for_replication");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Explicit members route the parent interfaces.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// SQL function rows: the owner pair and type, with id, name and both parent forms, and no body
    /// column.
    /// </summary>
    public sealed class SQLFunctions : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance loaders take for the SQL function script.
        /// </summary>
        public static readonly SQLFunctions Instance = new SQLFunctions();

        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        /// <summary>
        /// type is a string code.
        /// </summary>
        public static readonly Field<string, FieldIndexes> type = new Field<string, FieldIndexes>("type");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Numbered procedure rows: number, and body with ansi_nulls, quoted_identifier and encrypted.
    /// </summary>
    public sealed class SQLNumberedProcedures : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the numbered procedure script.
        /// </summary>
        public static readonly SQLNumberedProcedures Instance = new SQLNumberedProcedures();

        public static readonly Field<bool, FieldIndexes> ansi_nulls = new Field<bool, FieldIndexes>("ansi_nulls");
        public static readonly Field<string, FieldIndexes> body = new Field<string, FieldIndexes>("body");
        public static readonly Field<bool, FieldIndexes> encrypted = new Field<bool, FieldIndexes>("encrypted");
        /// <summary>
        /// number is a short, the only short column of this script.
        /// </summary>
        public static readonly Field<short, FieldIndexes> number = new Field<short, FieldIndexes>("number");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<bool, FieldIndexes> quoted_identifier = new Field<bool, FieldIndexes>("quoted_identifier");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// The interface members forward to parent_id and parent.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// SQL procedure rows, with the same columns as SQLFunctions.
    /// </summary>
    public sealed class SQLProcedures : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Stands for the SQL procedure script as field indexes.
        /// </summary>
        public static readonly SQLProcedures Instance = new SQLProcedures();

        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        public static readonly Field<string, FieldIndexes> type = new Field<string, FieldIndexes>("type");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// SQL type rows: owner, collation, nullability, facets, default and rule references by id,
    /// name and owner, type_table_id, and the id, is_table_type and is_system fields of
    /// ITypesFieldIndexes.
    /// </summary>
    public sealed class SQLTypes : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>, ITypesFieldIndexes
    {
        /// <summary>
        /// The instance used for the SQL type script.
        /// </summary>
        public static readonly SQLTypes Instance = new SQLTypes();

        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        public static readonly Field<string, FieldIndexes> collation = new Field<string, FieldIndexes>("collation");
        public static readonly Field<int, FieldIndexes> default_id = new Field<int, FieldIndexes>("default_id");
        public static readonly Field<string, FieldIndexes> default_name = new Field<string, FieldIndexes>("default_name");
        public static readonly Field<string, FieldIndexes> default_owner = new Field<string, FieldIndexes>("default_owner");
        public static readonly Field<bool, FieldIndexes> is_nullable = new Field<bool, FieldIndexes>("is_nullable");
        public static readonly Field<short, FieldIndexes> length = new Field<short, FieldIndexes>("length");
        public static readonly Field<byte, FieldIndexes> precision = new Field<byte, FieldIndexes>("precision");
        public static readonly Field<int, FieldIndexes> rule_id = new Field<int, FieldIndexes>("rule_id");
        public static readonly Field<string, FieldIndexes> rule_name = new Field<string, FieldIndexes>("rule_name");
        public static readonly Field<string, FieldIndexes> rule_owner = new Field<string, FieldIndexes>("rule_owner");
        public static readonly Field<byte, FieldIndexes> scale = new Field<byte, FieldIndexes>("scale");
        public static readonly Field<byte, FieldIndexes> system_type_id = new Field<byte, FieldIndexes>("system_type_id");
        /// <summary>
        /// type_table_id refers by int only.
        /// </summary>
        public static readonly Field<int, FieldIndexes> type_table_id = new Field<int, FieldIndexes>("type_table_id");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        /// <summary>
        /// is_table_type and is_system, with id, are the fields ITypesFieldIndexes asks for.
        /// </summary>
        public static readonly Field<bool, FieldIndexes> is_table_type = new Field<bool, FieldIndexes>("is_table_type");
        public static readonly Field<bool, FieldIndexes> is_system = new Field<bool, FieldIndexes>("is_system");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
        /// <summary>
        /// The ITypesFieldIndexes mappings hand over this script's own fields, mirroring CLRTypes.
        /// </summary>
        Field<int, FieldIndexes> ITypesFieldIndexes.id => id;
        Field<bool, FieldIndexes> ITypesFieldIndexes.is_table_type => is_table_type;
        Field<bool, FieldIndexes> ITypesFieldIndexes.is_system => is_system;
    }

    /// <summary>
    /// Schema rows: the owner pair and is_system, with id, name and both parent forms.
    /// </summary>
    public sealed class Schemas : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the schema script.
        /// </summary>
        public static readonly Schemas Instance = new Schemas();

        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<bool, FieldIndexes> is_system = new Field<bool, FieldIndexes>("is_system");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Sequence rows: cache settings, cycling, the start, current, minimum, maximum and increment
    /// values, precision and scale, and the type by id, name and owner.
    /// </summary>
    public sealed class Sequences : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Passed as the sequence script's field indexes.
        /// </summary>
        public static readonly Sequences Instance = new Sequences();

        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        /// <summary>
        /// cache_size is an int, with is_cached as a separate bool.
        /// </summary>
        public static readonly Field<int, FieldIndexes> cache_size = new Field<int, FieldIndexes>("cache_size");
        /// <summary>
        /// current_value, increment, maximum_value, minimum_value and start_value are typed object.
        /// </summary>
        public static readonly Field<object, FieldIndexes> current_value = new Field<object, FieldIndexes>("current_value");
        public static readonly Field<object, FieldIndexes> increment = new Field<object, FieldIndexes>("increment");
        public static readonly Field<bool, FieldIndexes> is_cached = new Field<bool, FieldIndexes>("is_cached");
        public static readonly Field<bool, FieldIndexes> is_cycling = new Field<bool, FieldIndexes>("is_cycling");
        public static readonly Field<object, FieldIndexes> maximum_value = new Field<object, FieldIndexes>("maximum_value");
        public static readonly Field<object, FieldIndexes> minimum_value = new Field<object, FieldIndexes>("minimum_value");
        public static readonly Field<byte, FieldIndexes> precision = new Field<byte, FieldIndexes>("precision");
        public static readonly Field<byte, FieldIndexes> scale = new Field<byte, FieldIndexes>("scale");
        public static readonly Field<object, FieldIndexes> start_value = new Field<object, FieldIndexes>("start_value");
        public static readonly Field<byte, FieldIndexes> system_type_id = new Field<byte, FieldIndexes>("system_type_id");
        public static readonly Field<int, FieldIndexes> type_id = new Field<int, FieldIndexes>("type_id");
        public static readonly Field<string, FieldIndexes> type_name = new Field<string, FieldIndexes>("type_name");
        public static readonly Field<string, FieldIndexes> type_owner = new Field<string, FieldIndexes>("type_owner");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Explicit members expose parent_id and parent.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Server principal rows: login flags and password settings, sid, type, language and default
    /// database, and the credential, certificate and asymmetric key by name.
    /// </summary>
    public sealed class ServerPrincipals : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance loaders take for the server principal script.
        /// </summary>
        public static readonly ServerPrincipals Instance = new ServerPrincipals();

        /// <summary>
        /// asymmetric_key_name, certificate_name and credential_name are names with no id columns,
        /// unlike the key and certificate pairs of DatabasePrincipals.
        /// </summary>
        public static readonly Field<string, FieldIndexes> asymmetric_key_name = new Field<string, FieldIndexes>("asymmetric_key_name");
        public static readonly Field<string, FieldIndexes> certificate_name = new Field<string, FieldIndexes>("certificate_name");
        public static readonly Field<string, FieldIndexes> credential_name = new Field<string, FieldIndexes>("credential_name");
        public static readonly Field<string, FieldIndexes> default_database = new Field<string, FieldIndexes>("default_database");
        public static readonly Field<bool, FieldIndexes> deny_windows_login = new Field<bool, FieldIndexes>("deny_windows_login");
        public static readonly Field<bool, FieldIndexes> has_access = new Field<bool, FieldIndexes>("has_access");
        public static readonly Field<bool, FieldIndexes> is_disabled = new Field<bool, FieldIndexes>("is_disabled");
        public static readonly Field<bool, FieldIndexes> is_locked = new Field<bool, FieldIndexes>("is_locked");
        public static readonly Field<bool, FieldIndexes> is_password_expired = new Field<bool, FieldIndexes>("is_password_expired");
        public static readonly Field<bool, FieldIndexes> is_system = new Field<bool, FieldIndexes>("is_system");
        public static readonly Field<int, FieldIndexes> language_lcid = new Field<int, FieldIndexes>("language_lcid");
        public static readonly Field<bool, FieldIndexes> must_change_password = new Field<bool, FieldIndexes>("must_change_password");
        public static readonly Field<bool, FieldIndexes> password_expiration_enabled = new Field<bool, FieldIndexes>("password_expiration_enabled");
        public static readonly Field<bool, FieldIndexes> password_policy_enforced = new Field<bool, FieldIndexes>("password_policy_enforced");
        /// <summary>
        /// sid is byte[].
        /// </summary>
        public static readonly Field<byte[], FieldIndexes> sid = new Field<byte[], FieldIndexes>("sid");
        public static readonly Field<string, FieldIndexes> type = new Field<string, FieldIndexes>("type");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Spatial tessellation rows: a bounding box as four doubles, four grid levels as shorts,
    /// cells_per_object and tessellation_scheme, with minor_id.
    /// </summary>
    public sealed class SpatialIndexTessellations : IFieldIndexesWithMinorId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for this script.
        /// </summary>
        public static readonly SpatialIndexTessellations Instance = new SpatialIndexTessellations();

        /// <summary>
        /// The bounding_box fields are double, the only floating-point fields among these scripts.
        /// </summary>
        public static readonly Field<double, FieldIndexes> bounding_box_xmax = new Field<double, FieldIndexes>("bounding_box_xmax");
        public static readonly Field<double, FieldIndexes> bounding_box_xmin = new Field<double, FieldIndexes>("bounding_box_xmin");
        public static readonly Field<double, FieldIndexes> bounding_box_ymax = new Field<double, FieldIndexes>("bounding_box_ymax");
        public static readonly Field<double, FieldIndexes> bounding_box_ymin = new Field<double, FieldIndexes>("bounding_box_ymin");
        public static readonly Field<int, FieldIndexes> cells_per_object = new Field<int, FieldIndexes>("cells_per_object");
        /// <summary>
        /// level_1_grid through level_4_grid are shorts.
        /// </summary>
        public static readonly Field<short, FieldIndexes> level_1_grid = new Field<short, FieldIndexes>("level_1_grid");
        public static readonly Field<short, FieldIndexes> level_2_grid = new Field<short, FieldIndexes>("level_2_grid");
        public static readonly Field<short, FieldIndexes> level_3_grid = new Field<short, FieldIndexes>("level_3_grid");
        public static readonly Field<short, FieldIndexes> level_4_grid = new Field<short, FieldIndexes>("level_4_grid");
        public static readonly Field<string, FieldIndexes> tessellation_scheme = new Field<string, FieldIndexes>("tessellation_scheme");
        public static readonly Field<int, FieldIndexes> minor_id = new Field<int, FieldIndexes>("minor_id");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent and minor-id mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<int, FieldIndexes> IFieldIndexesWithMinorId<FieldIndexes>.minor_id => minor_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Statistic column rows: id, minor_id, parent_id, name and parent.
    /// </summary>
    public sealed class StatisticColumns : IFieldIndexesWithMinorId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Stands for the statistic column script as field indexes.
        /// </summary>
        public static readonly StatisticColumns Instance = new StatisticColumns();

        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> minor_id = new Field<int, FieldIndexes>("minor_id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// The three explicit mappings give parent_id, minor_id and parent to their interfaces.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<int, FieldIndexes> IFieldIndexesWithMinorId<FieldIndexes>.minor_id => minor_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Statistics rows: filter_definition and no_stats_recompute, with id, name and both parent
    /// forms.
    /// </summary>
    public sealed class Statistics : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance used for the statistics script.
        /// </summary>
        public static readonly Statistics Instance = new Statistics();

        public static readonly Field<string, FieldIndexes> filter_definition = new Field<string, FieldIndexes>("filter_definition");
        public static readonly Field<bool, FieldIndexes> no_stats_recompute = new Field<bool, FieldIndexes>("no_stats_recompute");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Synonym rows: the owner pair, and the target given by four names (server_name, db_name,
    /// schema_name and object_name) with no ids.
    /// </summary>
    public sealed class Synonyms : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the synonym script.
        /// </summary>
        public static readonly Synonyms Instance = new Synonyms();

        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        /// <summary>
        /// The four target names are strings only, so a synonym's target has no id form.
        /// </summary>
        public static readonly Field<string, FieldIndexes> db_name = new Field<string, FieldIndexes>("db_name");
        public static readonly Field<string, FieldIndexes> object_name = new Field<string, FieldIndexes>("object_name");
        public static readonly Field<string, FieldIndexes> schema_name = new Field<string, FieldIndexes>("schema_name");
        public static readonly Field<string, FieldIndexes> server_name = new Field<string, FieldIndexes>("server_name");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// The interface members forward to parent_id and parent.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// Table rows: ansi_nulls and quoted_identifier, owner, FileTable settings, FILESTREAM and LOB
    /// data spaces, lock settings, text_in_row_limit and other storage options.
    /// </summary>
    public sealed class Tables : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Passed as the table script's field indexes.
        /// </summary>
        public static readonly Tables Instance = new Tables();

        public static readonly Field<bool, FieldIndexes> ansi_nulls = new Field<bool, FieldIndexes>("ansi_nulls");
        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        public static readonly Field<string, FieldIndexes> directory_name = new Field<string, FieldIndexes>("directory_name");
        public static readonly Field<string, FieldIndexes> filename_collation = new Field<string, FieldIndexes>("filename_collation");
        /// <summary>
        /// The FILESTREAM data space comes as id, name and type.
        /// </summary>
        public static readonly Field<int, FieldIndexes> filestream_data_space_id = new Field<int, FieldIndexes>("filestream_data_space_id");
        public static readonly Field<string, FieldIndexes> filestream_data_space_name = new Field<string, FieldIndexes>("filestream_data_space_name");
        public static readonly Field<string, FieldIndexes> filestream_data_space_type = new Field<string, FieldIndexes>("filestream_data_space_type");
        public static readonly Field<bool, FieldIndexes> has_vardecimal_storage_format = new Field<bool, FieldIndexes>("has_vardecimal_storage_format");
        public static readonly Field<bool, FieldIndexes> is_filetable = new Field<bool, FieldIndexes>("is_filetable");
        public static readonly Field<bool, FieldIndexes> large_value_types_out_of_row = new Field<bool, FieldIndexes>("large_value_types_out_of_row");
        /// <summary>
        /// The LOB data space has four columns: lob_data_space, lob_data_space_id,
        /// lob_data_space_name and lob_data_space_type.
        /// </summary>
        public static readonly Field<string, FieldIndexes> lob_data_space = new Field<string, FieldIndexes>("lob_data_space");
        public static readonly Field<int, FieldIndexes> lob_data_space_id = new Field<int, FieldIndexes>("lob_data_space_id");
        public static readonly Field<string, FieldIndexes> lob_data_space_name = new Field<string, FieldIndexes>("lob_data_space_name");
        public static readonly Field<string, FieldIndexes> lob_data_space_type = new Field<string, FieldIndexes>("lob_data_space_type");
        /// <summary>
        /// lock_escalation is a byte; text_in_row_limit, below, is an int.
        /// </summary>
        public static readonly Field<byte, FieldIndexes> lock_escalation = new Field<byte, FieldIndexes>("lock_escalation");
        public static readonly Field<bool, FieldIndexes> lock_on_bulk_load = new Field<bool, FieldIndexes>("lock_on_bulk_load");
        public static readonly Field<bool, FieldIndexes> quoted_identifier = new Field<bool, FieldIndexes>("quoted_identifier");
        public static readonly Field<int, FieldIndexes> text_in_row_limit = new Field<int, FieldIndexes>("text_in_row_limit");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// View rows: the owner pair, with id, name and both parent forms, and no body column.
    /// </summary>
    public sealed class Views : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// The instance loaders take for the view script.
        /// </summary>
        public static readonly Views Instance = new Views();

        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Explicit members expose parent_id and parent.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }

    /// <summary>
    /// XML schema collection rows: body and the owner pair, with id, name and both parent forms.
    /// </summary>
    public sealed class XmlSchemaCollections : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
    {
        /// <summary>
        /// Shared instance for the XML schema collection script.
        /// </summary>
        public static readonly XmlSchemaCollections Instance = new XmlSchemaCollections();

        public static readonly Field<string, FieldIndexes> auth_principal = new Field<string, FieldIndexes>("auth_principal");
        public static readonly Field<int, FieldIndexes> auth_principal_id = new Field<int, FieldIndexes>("auth_principal_id");
        /// <summary>
        /// body is a string.
        /// </summary>
        public static readonly Field<string, FieldIndexes> body = new Field<string, FieldIndexes>("body");
        public static readonly Field<int, FieldIndexes> id = new Field<int, FieldIndexes>("id");
        public static readonly Field<int, FieldIndexes> parent_id = new Field<int, FieldIndexes>("parent_id");
        public static readonly Field<string, FieldIndexes> name = new Field<string, FieldIndexes>("name");
        public static readonly Field<string, FieldIndexes> parent = new Field<string, FieldIndexes>("parent");

        /// <summary>
        /// Parent mappings.
        /// </summary>
        Field<int, FieldIndexes> IFieldIndexesWithParentId<FieldIndexes>.parent_id => parent_id;
        Field<string, FieldIndexes> IFieldIndexesWithParent<FieldIndexes>.parent => parent;
    }
}
