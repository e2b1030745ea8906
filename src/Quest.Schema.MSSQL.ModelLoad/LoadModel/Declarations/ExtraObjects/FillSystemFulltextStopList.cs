/*
 * Adds an object named SYSTEM with type code 138412288 to the model and maps it to id 0, so
 * id-based lookups can find it.
 */
namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.ExtraObjects {
    using Quest.Schema.Common.ModelLoad.Load;

    internal static partial class ExtraObjectsFillMethods {
        public static void FillSystemFulltextStopList(LoadContext context) {
            var obj = context.Model.Add(3, 138412288, "SYSTEM", null);
            context.AddObjectToIdDictionary(obj.Item, new[] { 0 });
        }
    }
}
