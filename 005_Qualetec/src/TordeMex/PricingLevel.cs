/*
 * Pricing levels One to Four, with None as zero.
 */
namespace TordeMex
{
    public enum PricingLevel
    {

        None = 0,

        One = 1,

        Two = 2,

        Three = 3,

        Four = 4
        
    }

}
