/*
 * Gets the next supplier number for a key by running a GenerateNewSupplierNumberCommand on the
 * prevalence engine and casting what it returns to string.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class SupplierNumberGenerator : NumberGenerator
    {
        public SupplierNumberGenerator(PrevalenceEngine context)
            : base(context)
        {
        }

        public override string NextNumber(string key)
        {
            return (string)context.ExecuteCommand(new GenerateNewSupplierNumberCommand(key));
        }
    }
}
