/*
 * Marks an entity class with related types; each use records the target type, a RelationMode and
 * an optional table name.
 */
using System;

namespace MinoDex.SubstrateLayer.BULayer
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RelationAttribute : Attribute
    {
        public readonly RelationMode RelationMode;
        public readonly string RelationTable;
        public readonly Type RelationTarget;

        /// <summary>
        /// This constructor leaves RelationTable null.
        /// </summary>
        public RelationAttribute(Type t, RelationMode mode)
        {
            this.RelationTarget = t;
            RelationMode = mode;
        }
        public RelationAttribute(Type t, RelationMode mode, string table)
        {
            this.RelationTarget = t;
            RelationMode = mode;
            this.RelationTable = table;
        }
    }
}
