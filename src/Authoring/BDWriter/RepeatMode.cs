/*
 * Three repeat modes with fixed integer values: none 0, each 1, all 2.
 */
namespace Authoring.BDWriter
{
    internal enum RepeatMode
    {
        None     = 0,
        RepeatEach  = 1,
        RepeatAll   = 2,
    }
}
