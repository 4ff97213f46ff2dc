using WelteTix.Utils;


namespace WelteTix.Commands
{
    public class OpenLink
    {
    }
}  
