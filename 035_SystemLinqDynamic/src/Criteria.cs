using System.Runtime.Serialization;

namespace System.Linq.Dynamic
{
    /// <summary>
    /// One entry of a Query: an operator test on Field (its Predicate and Param are filled in by
    /// Query.AddQuery) or a joiner/bracket whose Predicate is the text itself.
    /// </summary>
    [DataContract]
    public abstract class Criteria
    {
        protected Criteria(string predicate)
        {
            this.Predicate = predicate;
        }

        [DataMember]
        public string Predicate { get; set; }

        [DataMember]
        public string Param { get; set; }

        [DataMember]
        public string Field { get; set; }

        [DataMember]
        public Operator Operator { get; set; }

        [DataMember]
        public ExpressionType ExpressionType { get; set; }

        /// <summary>
        /// Field followed by its predicate: "Name" and ".ToLower().Contains(@0)" give
        /// "Name.ToLower().Contains(@0)", "Id" and "==@1" give "Id==@1", a joiner gives " &amp;&amp; ".
        /// </summary>
        public virtual string ToQueryString()
        {
            return string.Format("{0}{1}", this.Field, this.Predicate);
        }

        public abstract object GetValue();
    }
}
