/*
 * Rewrites a LINQ expression tree so that each default(T) node becomes a constant holding one
 * value supplied up front, typed to the node's type.
 */
using System;
using System.Dynamic;
using System.Linq.Expressions;

namespace DorsaLix.Artifacts
{
    public class IdConstantVisitor: ExpressionVisitor
    {
        private readonly object _value;

        public IdConstantVisitor(object value)
        {
            _value = value;
        }
        /// <summary>
        /// Expression.Constant throws ArgumentException when the stored value cannot be assigned to
        /// node.Type, so the value must fit every default node it will replace.
        /// </summary>
        protected override Expression VisitDefault(DefaultExpression node)
        {
            return Expression.Constant(_value, node.Type);
        }
    }
}
