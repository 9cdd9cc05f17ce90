/*
 * Delegates that compare two T values, report a clicked BLFItem<T> and produce a T from two
 * values, plus four tab alignments.
 */
namespace EldaNix.Windows.Forms.BLF
{
    public delegate bool BLFCompare<T>(T t1, T t2);

    public delegate void BLFItemClicked<T>(object sender, BLFItem<T> item);

    public delegate T BLFItemDeviceUpdate<T>(object sender, T t1, T t2);


    public enum BLFTabAlignment
    {
        Left,
        Right,
        Bottom,
        Top
    }
}
