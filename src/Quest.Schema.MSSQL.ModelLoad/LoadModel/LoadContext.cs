/*
 * Holds MSSQL-specific state for a model load on top of the shared base context. It creates a body
 * parse helper, and it fixes which object type owns objects based on the model's version divisor.
 * The constructor decides that owner type once and never changes it, so it depends on the divisor
 * being set on the model before the context is built. The context also exposes a shared parent
 * class dictionary, and it uses search level names as they are when normalizing bodies.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers.ParentClasses;
using Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods;
using Quest.Schema.Common.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Declarations;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers;
using Quest.Shared;
using VersionDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel
{
    /// <summary>
    /// Class LoadContext.
    /// </summary>
    public sealed class LoadContext : Common.ModelLoad.LoadContext<VersionDivisor, PropertyHolderContext>
    {
        /// <summary>
        /// The m_body parser
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly BodyParseHelper m_bodyParser;

        /// <summary>
        /// The m_owner type
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int m_ownerType;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadContext"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="options">The options.</param>
        public LoadContext(SingleModel<VersionDivisor, PropertyHolderContext> model, OptionsStorage options)
            : base(ProviderPlatforms.MSSQL, model, options)
        {
            // Every context builds its own helper, so parsing state is not shared between loads.
            this.m_bodyParser = new BodyParseHelper();
            // When the model's divisor meets the `Only8` condition, owners are database
            // principals; otherwise they are schemas. The result is stored as an object type
            // index, not as an object.
            this.m_ownerType = Divisors.Conditions.All.Only8.IsTrue(model.Divisor) ? ObjType.Infos.DatabasePrincipal.Index : ObjType.Infos.Schema.Index;
        }

        internal BodyParseHelper BodyParser
        {
            [DebuggerStepThrough]
            get { return this.m_bodyParser; }
        }
        /// <summary>
        /// Gets the owner.
        /// </summary>
        /// <value>The owner.</value>
        internal int OwnerType => this.m_ownerType;
        /// <summary>
        /// Returns the same static dictionary for every instance instead of one built per load.
        /// </summary>
        public override ParentClassInfoDictionary ParentClasses
        {
            [DebuggerStepThrough]
            get { return ParentClassInfos.Dictionary; }
        }
        /// <summary>
        /// Returns the names grouped per level by `GetNames`, with no further normalization in this
        /// override.
        /// </summary>
        protected override List<List<string>> GetNormalizeBodyNames(SearchLevels<string> levels)
        {
            return levels.GetNames();
        }
    }
}
