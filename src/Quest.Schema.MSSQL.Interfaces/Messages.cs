/*
 * Declares the messages of the MSSQL model load. Each is a MessageInfo whose key equals its field
 * name and whose English template names the values to fill in: {Obj} for the object, {Id} for the
 * id that could not be resolved, {ObjName} for a name.
 */
using Quest.Schema.Common.Interfaces.Messaging;

namespace Quest.Schema.MSSQL.Interfaces.Messages
{
    /// <summary>The messages of the MSSQL model load.</summary>
    public static class SourcesLoader
    {
        /// <summary>
        /// Matches the CheckForeignKeysColumns load option, which drops foreign keys whose columns
        /// do not match their referenced columns.
        /// </summary>
        public static readonly MessageInfo CheckFKFailedKeyRemoved = new MessageInfo("CheckFKFailedKeyRemoved", "The columns of foreign key {Obj} do not match its referenced columns: the key is removed");
        /// <summary>
        /// The computed-column bodies of a table-valued function are the GENERATED spans that
        /// ParserServiceMSSQL.GetBodyDoc locates by offset and size.
        /// </summary>
        public static readonly MessageInfo GetComputedColumnBodyForTableFunctionFailed = new MessageInfo("GetComputedColumnBodyForTableFunctionFailed", "Can't get the bodies of the computed columns of table-valued function {Obj}");
        /// <summary>
        /// Concerns the EXECUTE AS user that GetBodyDoc writes out as AUTHID and LITERAL elements.
        /// </summary>
        public static readonly MessageInfo GetExecuteAsPrincipalNameFromBodyFailed = new MessageInfo("GetExecuteAsPrincipalNameFromBodyFailed", "Can't get the EXECUTE AS user of {Obj} from its body");
        /// <summary>
        /// The template ends by declaring the object broken, as LoadObjectBodyFailed_ObjectBroken
        /// does, unlike the other Load messages.
        /// </summary>
        public static readonly MessageInfo LoadAssemblyFailed_ObjectBroken = new MessageInfo("LoadAssemblyFailed_ObjectBroken", "The assembly of {Obj} is not loaded (id {Id}): the object is broken");
        public static readonly MessageInfo LoadAsymmetricKeyForDatabasePrincipalFailed = new MessageInfo("LoadAsymmetricKeyForDatabasePrincipalFailed", "The asymmetric key of database principal {Obj} is not loaded (id {Id})");
        public static readonly MessageInfo LoadCertificateForDatabasePrincipalFailed = new MessageInfo("LoadCertificateForDatabasePrincipalFailed", "The certificate of database principal {Obj} is not loaded (id {Id})");
        public static readonly MessageInfo LoadLoginForDatabasePrincipalFailed = new MessageInfo("LoadLoginForDatabasePrincipalFailed", "The login of database principal {Obj} is not loaded (id {Id})");
        public static readonly MessageInfo LoadAuthorizationPrincipalFailed = new MessageInfo("LoadAuthorizationPrincipalFailed", "The owner of {Obj} is not loaded (id {Id})");
        public static readonly MessageInfo LoadExecuteAsPrincipalFailed = new MessageInfo("LoadExecuteAsPrincipalFailed", "The EXECUTE AS principal of {Obj} is not loaded (id {Id})");
        /// <summary>
        /// Names the object by {ObjName} and gives no {Id}, unlike the other Load messages.
        /// </summary>
        public static readonly MessageInfo LoadExtendedPropertyFailed = new MessageInfo("LoadExtendedPropertyFailed", "The object of extended property {ObjName} is not loaded");
        /// <summary>
        /// Reports a missing grantor together with the object the permission is on and the
        /// unresolved id.
        /// </summary>
        public static readonly MessageInfo LoadGrantorPrincipalFailed = new MessageInfo("LoadGrantorPrincipalFailed", "The grantor of a permission of {Obj} is not loaded (id {Id})");
        public static readonly MessageInfo LoadObjectBodyFailed_ObjectBroken = new MessageInfo("LoadObjectBodyFailed_ObjectBroken", "The body of {Obj} is not given: the object is broken");
    }
}
