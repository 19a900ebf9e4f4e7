/*
 * Gets the next customer number for a key by running a GenerateNewCustomerNumberCommand through
 * the prevalence engine; a non-string result comes back as null.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class CustomerNumberGenerator : NumberGenerator
    {
        public CustomerNumberGenerator(PrevalenceEngine context)
            : base(context)
        { }

        public override string NextNumber(string key)
        {
            return context.ExecuteCommand(new GenerateNewCustomerNumberCommand(key)) as string;
        }
    }
}
