/*
 * A Reward is a Prize with no added members or behavior.
 */
namespace ObriVex.Core
{
    public class Reward : Prize
    {        
    }
}
