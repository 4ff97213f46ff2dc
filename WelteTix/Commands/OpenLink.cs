

/*
 * Declares an empty OpenLink class with no members or behaviour.
 */
namespace WelteTix.Commands
{
    public class OpenLink
    {
    }
}  
