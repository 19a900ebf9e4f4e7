/*
 * Defines the operator and expression kinds and a typed criteria that turns an operator into a
 * dynamic LINQ predicate fragment. Constructing with an Operator resolves Contains by value type,
 * maps the operator to its text and marks it as plain or bitwise. Static factories build the
 * bracket and logical-connector criteria, which carry only literal text. Query.AddQuery later
 * completes the predicate with a parameter reference, and ToQueryString and GetValue supply the
 * text and value that Query combines.
 */
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace System.Linq.Dynamic
{
    public enum Operator
    {
        [EnumMember]
        Equal = 0,
        [EnumMember]
        Like = 1,
        [EnumMember]
        LessThan = 2,
        [EnumMember]
        GreaterThan = 3,
        [EnumMember]
        NotEqual = 4,
        [EnumMember]
        In = 5,
        [EnumMember]
        LessEqual = 6,
        [EnumMember]
        GreaterEqual = 7,
        [EnumMember]
        BitwiseContains = 8,
        [EnumMember]
        BitwiseEqual = 9,
        // Contains tests a string field like Like, or an array value like In (TheCriteria picks by TValue).
        [EnumMember]
        Contains = 10,
        [EnumMember]
        StartsWith = 11,
        /// <summary>
        /// Aliases share the numeric value of their target, so they hit the same switch cases and
        /// Resolve treats Containts exactly as Contains.
        /// </summary>
        Containts = Contains, ContainsIn = In, ContainsIgnoreCase = Like,
        EqualTo = Equal, Equals = Equal, EqualsTo = Equal, NotEquals = NotEqual,
        GreaterThanEqual = GreaterEqual, GreaterThanOrEqual = GreaterEqual,
        LessThanEqual = LessEqual, LessThanOrEqual = LessEqual,
    };

    public enum ExpressionType
    {
        Operator = 0,
        LogicalOr = 1,
        LogicalAnd = 2,
        Brecket = 3,
        BitWise = 4,
    };

    [DataContract]
    public class TheCriteria<TValue> : Criteria
    {
        public TheCriteria(string predicate)
            : base(predicate)
        {

        }

        public TheCriteria()
            : this(Operator.Equal)
        {
        }

        /// <summary>
        /// Resolve runs before GetPredicate because GetPredicate has no Contains case and would
        /// return an empty string. InitExpressionType gets the unresolved operator, which gives the
        /// same result since Contains is never bitwise.
        /// </summary>
        public TheCriteria(Operator predicate)
            : this(GetPredicate(Resolve(predicate)))
        {
            this.Operator = Resolve(predicate);
            InitExpressionType(predicate);
        }

        private static Operator Resolve(Operator operatorType)
        {
            if (operatorType != Operator.Contains)
                return operatorType;
            // A string value means a case-insensitive substring test (Like); any other type, such
            // as an array, means membership (In).
            return typeof(TValue) == typeof(string) ? Operator.Like : Operator.In;
        }

        private void InitExpressionType(Operator operatorType)
        {
            switch (operatorType)
            {
                case Operator.BitwiseContains:
                case Operator.BitwiseEqual:
                    this.ExpressionType = ExpressionType.BitWise;
                    break;
                default:
                    this.ExpressionType = ExpressionType.Operator;
                    break;
            }

        }

        private static string GetPredicate(Operator operatorType)
        {
            // Every defined operator except Contains has a case, and the constructor resolves
            // Contains first, so this empty default is reached only by values outside the enum.
            string predicate = "";
            switch (operatorType)
            {
                case Operator.Equal:
                    predicate = "==";
                    break;
                case Operator.GreaterThan:
                    predicate = ">";
                    break;
                case Operator.LessThan:
                    predicate = "<";
                    break;
                case Operator.Like:
                    // Lower-cases the field side; AddQuery lower-cases the parameter side, giving
                    // e.g. .ToLower().Contains(@1.ToLower()).
                    predicate = ".ToLower().Contains";
                    break;
                case Operator.NotEqual:
                    predicate = "!=";
                    break;
                case Operator.In:
                    predicate = ".Contains";
                    break;
                case Operator.StartsWith:
                    predicate = ".StartsWith";
                    break;
                case Operator.GreaterEqual:
                    predicate = ">=";
                    break;
                case Operator.LessEqual:
                    predicate = "<=";
                    break;
                case Operator.BitwiseContains:
                case Operator.BitwiseEqual:
                    predicate = GetBitWiseExpression(operatorType);
                    break;
            }

            return predicate;
        }

        private static string GetBitWiseExpression(Operator operatorType)
        {
            string predicate = "";
            switch (operatorType)
            {
                case Operator.BitwiseContains:
                    // For BitwiseContains this is only the middle token; AddQuery places it
                    // between the field and the parameter.
                    predicate = "%";
                    break;
                case Operator.BitwiseEqual:
                    predicate = "==";
                    break;
                
            }

            return predicate;
        }

        public TValue Value { get; set; }


        /// <summary>
        /// Creates a brecket critteria
        /// </summary>
        /// <returns>Brecket string criteria</returns>
        public static TheCriteria<string> BeginBrecket()
        {
            // Static on the generic class yet always typed as string, so the TValue used to call
            // it does not matter; the Brecket type keeps AddQuery and Values from giving it a
            // parameter.
            TheCriteria<string> brecket = new TheCriteria<string>(" (");
            brecket.ExpressionType = ExpressionType.Brecket;
            return brecket;
        }

        /// <summary>
        /// Creates a brecket critteria
        /// </summary>
        /// <returns>Brecket string criteria</returns>
        public static TheCriteria<string> EndBrecket()
        {
            TheCriteria<string> brecket = new TheCriteria<string>(") ");
            brecket.ExpressionType = ExpressionType.Brecket;
            return brecket;
        }

        public static TheCriteria<string> OrElse()
        {
            TheCriteria<string> orElse = new TheCriteria<string>(" || ");
            orElse.ExpressionType = ExpressionType.LogicalOr;
            return orElse;
        }

        public static TheCriteria<string> AndAlso()
        {
            TheCriteria<string> andAlso = new TheCriteria<string>(" && ");
            andAlso.ExpressionType = ExpressionType.LogicalAnd;
            return andAlso;
        }

        public override string ToQueryString()
        {
            // In and BitwiseContains predicates already contain the field after AddQuery, so they
            // are returned alone; the rest, including BitwiseEqual, are left to the base
            // implementation.
            if (this.ExpressionType == ExpressionType.Operator && this.Operator == Operator.In)
            {
                return this.Predicate;
            }
            else if (this.ExpressionType == ExpressionType.BitWise && this.Operator != Operator.BitwiseEqual)
                return this.Predicate;

            return base.ToQueryString();
        }

        /// <summary>
        /// Boxed typed value; Query.Values collects it only for Operator and BitWise criteria.
        /// </summary>
        public override object GetValue()
        {
            return Value;
        }
    }
}
