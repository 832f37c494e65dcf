/*
 * Base for filters: subclasses set Criteria, which Specify applies as a Where clause.
 */
using System;
using System.Linq.Expressions;

namespace Processcostv3.Application.Specifications.Base
{
    public abstract class FilterSpecification<T> where T : class
    {
        public Expression<Func<T, bool>> Criteria { get; protected set; }
    }
}
