/*
 * Builds a dynamic LINQ filter string from an ordered list of criteria and collects the values its
 * numbered parameters refer to. AddQuery rewrites each operator or bitwise criteria to refer to
 * the next parameter index, then appends it. Translate joins every criteria's query string in list
 * order, and Values returns the matching values in that same order, so the string and the array
 * line up only when both come from the same list. Logical and bracket criteria pass through
 * unchanged and contribute no value.
 */
using System.Collections.Generic;
using System.Linq.Dynamic;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace System.Linq.Dynamic
{
    [DataContract]
    public class Query
    {
        private List<Criteria> criterias = new List<Criteria>();

        public int Count { get { return criterias.Count; } }

        int _params;

        public Query()
        {
            _params = 0;
        }

        public bool Any()
        {
            return criterias.Any();
        }

        /// <summary>
        /// Combines all the critera and defines the query.
        /// </summary>
        /// <returns>String of the critera.</returns>
        public string Translate()
        {
            StringBuilder sBuilder = new StringBuilder();
            foreach (Criteria crit in criterias)
                sBuilder.Append(crit.ToQueryString());

            return sBuilder.ToString();
        }

        /// <summary>
        /// Adds query to the stack.
        /// </summary>
        /// <param name="theCriteria"></param>
        public Query AddQuery(Criteria theCriteria)
        {
            // Only comparison-style criteria get a parameter; bracket and logical connectors are
            // appended exactly as they are.
            if (theCriteria.ExpressionType == ExpressionType.Operator || theCriteria.ExpressionType == ExpressionType.BitWise)
            {
                int param = _params++;

                switch (theCriteria.Operator)
                {
                    case Operator.In:
                        // The field goes inside the call: with field Status and param 0 the
                        // predicate ".Contains" becomes @0.Contains(it.Status).
                        theCriteria.Predicate = String.Format("@{0}{1}(it.{2})", param, theCriteria.Predicate, theCriteria.Field);
                        theCriteria.Param = String.Format("@{0}", param);
                        break;
                    case Operator.Like:
                        theCriteria.Predicate = String.Format("{0}(@{1}.ToLower())", theCriteria.Predicate, param);
                        theCriteria.Param = String.Format("@{0}", param);
                        break;
                    case Operator.StartsWith:
                        theCriteria.Predicate = String.Format("{0}(@{1})", theCriteria.Predicate, param);
                        theCriteria.Param = String.Format("@{0}", param);
                        break;

                        // No Param is set here and the field is written into the predicate, e.g.
                        // Flags % 8 < @2; the value still goes into Values because the type is
                        // BitWise.
                        case Operator.BitwiseContains:
                        theCriteria.Predicate = String.Format("{0} {1} 8 < @{2}" , theCriteria.Field, theCriteria.Predicate, param);
                        break;

                    default:
                        theCriteria.Predicate = String.Format("{0}@{1}", theCriteria.Predicate, param);
                        theCriteria.Param = String.Format("@{0}", param);
                        break;
                }
            }


            criterias.Add(theCriteria);
            return this;
        }

      
        [DataMember]
        public List<Criteria> Criterias
        {
            get { return criterias; }
            set { criterias = value; }
        }

        /// <summary>
        /// Returns the values from all the criteria.
        /// </summary>
        /// <returns></returns>
        public object[] Values()
        {
            List<object> values = new List<object>();
            foreach (Criteria crit in criterias)
            {
                if (crit.ExpressionType == ExpressionType.Operator || crit.ExpressionType == ExpressionType.BitWise)
                    values.Add(crit.GetValue());
            }

            return values.ToArray();
        }

        public Paging Paging { get; set; }
    }
}
