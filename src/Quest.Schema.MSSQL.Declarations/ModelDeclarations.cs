/*
 * Forwards the model's type and property declarations for the dependency pass to the model
 * loader's declarations. Each method wraps the caller's edition-and-version tree with
 * LoadDivisors.ForAnyLoadType and passes the generator on unchanged. As a result, the loader's
 * all-load, full-load and granular-load branches all test the same divisors.
 */
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using ModelLoaderTypes = Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.TypeDeclarations.ModelLoader;
using ModelLoaderProperties = Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.PropertyDeclarations.ModelLoader;

namespace Quest.Schema.MSSQL.Declarations
{
    /// <summary>The types of the model for the dependency pass: the model load's declarations, whatever the load type.</summary>
    public static class TypeDeclarations
    {
        public static class Model
        {
            public static void FillCommonMainTypes<TDvsr>(IDivisorConditions<TDvsr> conditions, ICommonObjectContainer<TDvsr, TypeInfo> generator)
            {
                // All three branches of the wrapped tree are the same object, so a type the loader
                // declares only for a full load or only for a granular load is still filled here.
                ModelLoaderTypes.FillCommonMainTypes(LoadDivisors.ForAnyLoadType(conditions), generator);
            }

            public static void FillCommonItemTypes<TDvsr>(IDivisorConditions<TDvsr> conditions, ITypeSetGeneratorItemTypeSetter<TDvsr> generator)
            {
                // The item types go through the same wrapping, so their full-load and
                // granular-load declarations apply alike.
                ModelLoaderTypes.FillCommonItemTypes(LoadDivisors.ForAnyLoadType(conditions), generator);
            }
        }
    }

    /// <summary>The properties of the model for the dependency pass: the model load's declarations, whatever the load type.</summary>
    public static class PropertyDeclarations
    {
        public static class Model
        {
            public static void FillMainTypes<TDvsr>(IDivisorConditions<TDvsr> conditions, IPropertyTypeSetGenerator<TDvsr> generator)
            {
                // The properties of the main types are forwarded the same way: the load-type split
                // of the loader's declarations is flattened by handing one tree to every branch.
                ModelLoaderProperties.FillMainTypes(LoadDivisors.ForAnyLoadType(conditions), generator);
            }

            public static void FillItemTypes<TDvsr>(IDivisorConditions<TDvsr> conditions, IPropertyTypeSetGenerator<TDvsr> generator)
            {
                // The item-type properties follow the same route as the main-type properties
                // above, with the generator passed through untouched.
                ModelLoaderProperties.FillItemTypes(LoadDivisors.ForAnyLoadType(conditions), generator);
            }
        }
    }
}
