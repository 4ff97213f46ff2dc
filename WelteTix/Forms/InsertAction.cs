/*
 * Four insert choices numbered 1 to 4, where zero matches none.
 */
namespace WelteTix.Forms
{
    public enum InsertAction
    {
        Before = 1,
        After,
        Inside,
        Cancel
    }
}
