/*
 * Walks every object with type code 6291461 found under owners in the model, looks at its key
 * children and copies the names of user-named file-table constraints into that object's
 * properties. A constraint with the Key bit is stored as the primary-key name. Any other
 * constraint is classified by the last name level of the first column in its backing index:
 * stream_id or parent_path_locator. Properties are saved once per object, after all its
 * constraints are handled.
 */
namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.ExtraObjects {
	using System.Collections.Generic;
	using System.Linq;
	using Quest.Schema.Common.Interfaces;
	using Quest.Schema.Common.Interfaces.Tree.Search;
	using Quest.Schema.MSSQL.Interfaces;
	using Quest.Schema.MSSQL.Interfaces.ObjectProperties;
	using Quest.Schema.MSSQL.ModelLoad.LoadModel;

	internal static partial class ExtraObjectsFillMethods {
        public static void FillFileTableConstraintNames(LoadContext context) {
			foreach (var obj in context.Model.GetAllItems(3, new ItemsIndex(ObjTreeGroups.Owners, new[] { ObjType.Infos.Owner.Index }), 
                new ItemsIndex(ObjTreeGroups.Objects, new[] { 6291461 }))) {
			    var fileTable = context.Model.GetObject(obj);
			    var properties = fileTable.Properties;
			    foreach (var constraint in fileTable.GetChildren(new[] { ObjType.Infos.Key.Index })) {
			        // System-named constraints and constraints not flagged as file-table
			        // constraints are skipped, so only user-named file-table ones are recorded.
			        if (constraint.Properties.GetProperty<bool>(ObjProperty.Infos.IsSystemNamed).Value || !constraint.Properties.GetProperty<bool>(ObjProperty.Infos.IsFileTableConstraint).Value)
                        continue;
			        if (BitWorker.ContainsBitMask(constraint.TypeIndex, (int)ConstraintObjTypes.Key)) {
				        properties.SetProperty(ObjProperty.Infos.FileTablePrimaryKeyConstraintName, constraint.Name);
			            continue;
			        }
			        // Only the first indexed column decides the case; First throws if the index
			        // has no columns.
			        var index = FindStrategies.Key.ReferencedIndex(constraint);
			        var columns = index.Properties.GetProperty<List<IndexColumn>>(ObjProperty.Infos.IndexedColumns).Value;
                    var levels = context.Model.ResolveLevels(columns.First().Column, false);
				    // Constraints on any other column leave no property set.
				    if (levels.LastLevel.Index == "stream_id") {
					    properties.SetProperty(ObjProperty.Infos.FileTableStreamidUniqueConstraintName, constraint.Name);
				    }
				    else if (levels.LastLevel.Index == "parent_path_locator") {
					    properties.SetProperty(ObjProperty.Infos.FileTableFullpathUniqueConstraintName, constraint.Name);
				    }
			    }
			    fileTable.SaveProperties();
			}
		}
	}
}
