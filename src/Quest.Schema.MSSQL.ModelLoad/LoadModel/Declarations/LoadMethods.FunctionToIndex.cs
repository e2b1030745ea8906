/*
 * Static loaders that each take one row from a DataReader<FieldIndexes> and turn one column into a
 * typed PropertyValue for a function or index object. Columns come from the Fields groups
 * CLRFunctions, ObjectBodies, IndexesScript and SpatialIndexTessellations. A database null yields
 * a null PropertyValue, so a missing value stays apart from false, zero or an empty string.
 * References to a principal or dataspace become search links in one of two ways: the FullLoad
 * variants look up a numeric id through context.GetObjectById, and the Granular variants build a
 * name search through context.Model.GetSearchLink. Every method shares the (reader, context,
 * script) signature, but none of the shown bodies reads script.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods;
using Quest.Schema.MSSQL.Declarations;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using static Quest.Schema.MSSQL.Interfaces.ObjType;
using Quest.Schema.MSSQL.ModelLoad.Dependencies;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    using PropertyValue_string = PropertyValue<string>;
    using PropertyValue_int = PropertyValue<int>;
    using PropertyValue_byte = PropertyValue<byte>;
    using PropertyValue_bool = PropertyValue<bool>;
    using PropertyValue_SearchLevels = PropertyValue<SearchLevels>;
    using PropertyValue_ExecutePrincipalTypes = PropertyValue<ExecutePrincipalTypes>;
    using PropertyValue_double = PropertyValue<double>;

    abstract partial class LoadMethods : LoadMethods<
      TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>,
      PropertyHolderContext,
      FieldIndexes,
      LoadContext
    >
    {
        /// <summary>
        /// Resolves the execute-as principal of a CLR function from its numeric id. The id is
        /// matched against objects already known to the context at DatabasePrincipalLevelIndex.
        /// </summary>
        public static PropertyValue_SearchLevels FunctionCLR_ExecutePrincipal_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRFunctions.execute_principal_id))
                return null;

            int execute_principal_id = reader.GetValue<int>(Fields.CLRFunctions.execute_principal_id);
            var item = context.GetObjectById(DatabasePrincipalLevelIndex, execute_principal_id);
            // If no loaded principal has this id, the result is null rather than a dangling link,
            // so the property is left unset. For example, execute_principal_id 5 with no principal
            // 5 in the context gives null.
            return item == null ? null : new PropertyValue_SearchLevels(item.GetSearchLink());
        }

        /// <summary>
        /// Granular counterpart of the CLR principal loader. The row carries the principal's name
        /// instead of an id, so no context lookup by id is made.
        /// </summary>
        public static PropertyValue_SearchLevels FunctionCLR_ExecutePrincipal_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRFunctions.execute_principal))
                return null;

            var execute_principal = reader.GetValue<string>(Fields.CLRFunctions.execute_principal);
            // A database null and an empty string are treated alike, and both give null, so an
            // empty name never becomes a search.
            if (String.IsNullOrEmpty(execute_principal))
                return null;

            // The link is a one-level name search at DatabasePrincipalLevelIndex, resolved through
            // context.Model instead of the context's id table.
            return new PropertyValue_SearchLevels(context.Model.GetSearchLink(
              new SearchLevels<string>(4,
                new SearchLevel<string>(execute_principal, DatabasePrincipalLevelIndex)), true));
        }

        /// <summary>
        /// The SQL-function version hands the id column and the body column to
        /// ExecutePrincipalId_SQL, so the body can take part in the result as well as the id.
        /// </summary>
        public static PropertyValue_SearchLevels FunctionSQL_ExecutePrincipal_FullLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return ExecutePrincipalId_SQL(reader, context, Fields.ObjectBodies.execute_principal_id, Fields.ObjectBodies.body);
        }

        /// <summary>
        /// Same name-based logic as the CLR granular loader, but it reads from ObjectBodies; null
        /// and empty names both give null.
        /// </summary>
        public static PropertyValue_SearchLevels FunctionSQL_ExecutePrincipal_GranularLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ObjectBodies.execute_principal))
                return null;

            var execute_principal = reader.GetValue<string>(Fields.ObjectBodies.execute_principal);
            if (String.IsNullOrEmpty(execute_principal))
                return null;

            return new PropertyValue_SearchLevels(context.Model.GetSearchLink(
              new SearchLevels<string>(4,
                new SearchLevel<string>(execute_principal, DatabasePrincipalLevelIndex)), true));
        }

        /// <summary>
        /// Principal type for CLR functions is derived by ExecutePrincipalType_CLR from the id
        /// column alone.
        /// </summary>
        public static PropertyValue_ExecutePrincipalTypes FunctionCLR_ExecutePrincipalType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return ExecutePrincipalType_CLR(reader, context, Fields.CLRFunctions.execute_principal_id);
        }

        /// <summary>
        /// The SQL variant also passes the encrypted column, so ExecutePrincipalType_SQL can take
        /// encryption of the body into account.
        /// </summary>
        public static PropertyValue_ExecutePrincipalTypes FunctionSQL_ExecutePrincipalType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return ExecutePrincipalType_SQL(reader, context, Fields.ObjectBodies.execute_principal_id, Fields.ObjectBodies.encrypted);
        }

        /// <summary>
        /// The assembly method name is kept as read; unlike principal names, an empty string here
        /// is returned as a value, not as null.
        /// </summary>
        public static PropertyValue_string FunctionCLR_Method(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRFunctions.assembly_method))
                return null;
            return new PropertyValue_string(reader.GetValue<string>(Fields.CLRFunctions.assembly_method));
        }

        /// <summary>
        /// CLR and SQL functions each read null_on_null_input from their own row source,
        /// CLRFunctions or ObjectBodies.
        /// </summary>
        public static PropertyValue_bool FunctionCLR_NullOnNullInput(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRFunctions.null_on_null_input))
                return null;
            return new PropertyValue_bool(reader.GetValue<bool>(Fields.CLRFunctions.null_on_null_input));
        }

        /// <summary>
        /// Null column gives null, so "not reported" is kept apart from false.
        /// </summary>
        public static PropertyValue_bool FunctionSQL_NullOnNullInput(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ObjectBodies.null_on_null_input))
                return null;
            return new PropertyValue_bool(reader.GetValue<bool>(Fields.ObjectBodies.null_on_null_input));
        }

        /// <summary>
        /// Reads the quoted_identifier setting stored with the SQL function body.
        /// </summary>
        public static PropertyValue_bool FunctionSQL_QuotedIdentifier(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ObjectBodies.quoted_identifier))
                return null;
            return new PropertyValue_bool(reader.GetValue<bool>(Fields.ObjectBodies.quoted_identifier));
        }

        /// <summary>
        /// Reads the schemabound flag from ObjectBodies; a database null gives null instead of
        /// false.
        /// </summary>
        public static PropertyValue_bool FunctionSQL_Schemabound(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ObjectBodies.schemabound))
                return null;
            return new PropertyValue_bool(reader.GetValue<bool>(Fields.ObjectBodies.schemabound));
        }

        /// <summary>
        /// Index lock options come from the IndexesScript row; each flag is nullable on its own.
        /// </summary>
        public static PropertyValue_bool Index_AllowPageLocks(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.IndexesScript.allow_page_locks))
                return null;

            return new PropertyValue_bool(reader.GetValue<bool>(Fields.IndexesScript.allow_page_locks));
        }

        /// <summary>
        /// Same pattern as page locks, reading allow_row_locks.
        /// </summary>
        public static PropertyValue_bool Index_AllowRowLocks(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.IndexesScript.allow_row_locks))
                return null;

            return new PropertyValue_bool(reader.GetValue<bool>(Fields.IndexesScript.allow_row_locks));
        }

        /// <summary>
        /// The four bounding-box loaders read one coordinate each from the spatial tessellation
        /// row. A null coordinate leaves just that coordinate unset and does not affect the other
        /// three.
        /// </summary>
        public static PropertyValue_double Index_BoundingBoxXMax(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.SpatialIndexTessellations.bounding_box_xmax))
                return null;

            return new PropertyValue_double(reader.GetValue<double>(Fields.SpatialIndexTessellations.bounding_box_xmax));
        }

        /// <summary>
        /// Minimum X of the spatial bounding box, read as a double.
        /// </summary>
        public static PropertyValue_double Index_BoundingBoxXMin(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.SpatialIndexTessellations.bounding_box_xmin))
                return null;

            return new PropertyValue_double(reader.GetValue<double>(Fields.SpatialIndexTessellations.bounding_box_xmin));
        }

        /// <summary>
        /// Maximum Y of the spatial bounding box, read as a double.
        /// </summary>
        public static PropertyValue_double Index_BoundingBoxYMax(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.SpatialIndexTessellations.bounding_box_ymax))
                return null;

            return new PropertyValue_double(reader.GetValue<double>(Fields.SpatialIndexTessellations.bounding_box_ymax));
        }

        /// <summary>
        /// Minimum Y of the spatial bounding box, read as a double.
        /// </summary>
        public static PropertyValue_double Index_BoundingBoxYMin(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.SpatialIndexTessellations.bounding_box_ymin))
                return null;

            return new PropertyValue_double(reader.GetValue<double>(Fields.SpatialIndexTessellations.bounding_box_ymin));
        }

        /// <summary>
        /// Cells-per-object limit of a spatial tessellation, read as an int.
        /// </summary>
        public static PropertyValue_int Index_CellsPerObject(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.SpatialIndexTessellations.cells_per_object))
                return null;

            return new PropertyValue_int(reader.GetValue<int>(Fields.SpatialIndexTessellations.cells_per_object));
        }

        /// <summary>
        /// Full-load dataspace: data_space_id is matched against objects in the context of type
        /// ObjType.Infos.Dataspace, and that object's search link is returned.
        /// </summary>
        public static PropertyValue_SearchLevels Index_Dataspace_FullLoadExceptAzureMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.IndexesScript.data_space_id))
                return null;

            var data_space_id = reader.GetValue<int>(Fields.IndexesScript.data_space_id);
            var item = context.GetObjectById(ObjType.Infos.Dataspace, data_space_id);
            return new PropertyValue_SearchLevels(item.GetSearchLink());
        }

        /// <summary>
        /// Granular variant whose name ends in Only8: the dataspace name is searched as a file
        /// group (ObjType.Infos.FileGroup.Index), not as a general dataspace.
        /// </summary>
        public static PropertyValue_SearchLevels Index_Dataspace_GranularLoadExceptAzureOnly8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.IndexesScript.data_space))
                return null;

            var data_space = reader.GetValue<string>(Fields.IndexesScript.data_space);
            // Null and empty names both give null, as in the principal loaders.
            if (String.IsNullOrEmpty(data_space))
                return null;

            return new PropertyValue_SearchLevels(context.Model.GetSearchLink(
              new SearchLevels<string>(4,
                new SearchLevel<string>(data_space, ObjType.Infos.FileGroup.Index)), true));
        }

        /// <summary>
        /// For the More9 granular case, the name column and the data_space_type column both go to
        /// DataspaceName; the context is not used.
        /// </summary>
        public static PropertyValue_SearchLevels Index_Dataspace_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return DataspaceName(reader, Fields.IndexesScript.data_space, Fields.IndexesScript.data_space_type);
        }

        /// <summary>
        /// Fill factor is read as a byte, so the column has to hold a value that fits 0 to 255.
        /// </summary>
        public static PropertyValue_byte Index_FillFactor(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.IndexesScript.fill_factor))
                return null;

            return new PropertyValue_byte(reader.GetValue<byte>(Fields.IndexesScript.fill_factor));
        }

        /// <summary>
        /// Reads the ignore_dup_key option; null stays null rather than false.
        /// </summary>
        public static PropertyValue_bool Index_IgnoreDupKey(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.IndexesScript.ignore_dup_key))
                return null;

            return new PropertyValue_bool(reader.GetValue<bool>(Fields.IndexesScript.ignore_dup_key));
        }

        /// <summary>
        /// Returns the filter definition text as read; only a database null gives null.
        /// </summary>
        public static PropertyValue_string Index_IndexFilter(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.IndexesScript.filter_definition))
                return null;

            return new PropertyValue_string(reader.GetValue<string>(Fields.IndexesScript.filter_definition));
        }

        /// <summary>
        /// The clustered, disabled, padded and unique flags all follow the same null-to-null,
        /// value-to-bool pattern from IndexesScript.
        /// </summary>
        public static PropertyValue_bool Index_IsClustered(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.IndexesScript.is_clustered))
                return null;

            return new PropertyValue_bool(reader.GetValue<bool>(Fields.IndexesScript.is_clustered));
        }

        public static PropertyValue_bool Index_IsDisabled(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.IndexesScript.is_disabled))
                return null;

            return new PropertyValue_bool(reader.GetValue<bool>(Fields.IndexesScript.is_disabled));
        }

        public static PropertyValue_bool Index_IsPadded(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.IndexesScript.is_padded))
                return null;

            return new PropertyValue_bool(reader.GetValue<bool>(Fields.IndexesScript.is_padded));
        }

        public static PropertyValue_bool Index_IsUnique(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.IndexesScript.is_unique))
                return null;

            return new PropertyValue_bool(reader.GetValue<bool>(Fields.IndexesScript.is_unique));
        }

        /// <summary>
        /// The four level-grid loaders differ only in the column they pass. Turning the raw column
        /// into SpatialGridDensities is left to LoadMethods.Index.LevelGrid.
        /// </summary>
        public static PropertyValue<SpatialGridDensities> Index_Level1Grid(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return LoadMethods.Index.LevelGrid(reader, Fields.SpatialIndexTessellations.level_1_grid);
        }

        /// <summary>
        /// Level 2 grid density, from the level_2_grid column.
        /// </summary>
        public static PropertyValue<SpatialGridDensities> Index_Level2Grid(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return LoadMethods.Index.LevelGrid(reader, Fields.SpatialIndexTessellations.level_2_grid);
        }

        /// <summary>
        /// Level 3 grid density, from the level_3_grid column.
        /// </summary>
        public static PropertyValue<SpatialGridDensities> Index_Level3Grid(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return LoadMethods.Index.LevelGrid(reader, Fields.SpatialIndexTessellations.level_3_grid);
        }

        /// <summary>
        /// Level 4 grid density, from the level_4_grid column.
        /// </summary>
        public static PropertyValue<SpatialGridDensities> Index_Level4Grid(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return LoadMethods.Index.LevelGrid(reader, Fields.SpatialIndexTessellations.level_4_grid);
        }
    }
}
