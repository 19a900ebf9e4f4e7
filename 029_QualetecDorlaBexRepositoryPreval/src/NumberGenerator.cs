/*
 * Produces the next number for a key by running a generation command through the prevalence
 * engine. NumberGenerator returns the command's result cast to string. IntNumberGenerator runs the
 * integer command instead and converts its result with ToString.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Repository;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class NumberGenerator : INumberGenerator<string>
    {
        protected PrevalenceEngine context;

        public NumberGenerator(PrevalenceEngine context)
        {
            this.context = context;
        }

        public virtual string NextNumber(string key)
        {
            return (string)context.ExecuteCommand(new GenerateNewNumberCommand(key));
        }
    }

    public class IntNumberGenerator : NumberGenerator
    {
        public IntNumberGenerator(PrevalenceEngine context) : base(context) { }

        public override string NextNumber(string key)
        {
            return context.ExecuteCommand(new GenerateNewIntNumberCommand(key)).ToString();
        }
    }
}
