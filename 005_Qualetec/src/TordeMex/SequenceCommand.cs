/*
 * Moves for reordering items; the Move names reuse the first four values.
 */
namespace TordeMex
{
    public enum SequenceCommand
    {
        Up = 0,

        Down = 1,

        Top = 2,

        Bottom = 3,
        MoveUp = Up, MoveDown = Down, MoveTop = Top, MoveBottom = Bottom,
        AboveParent = 4
    }

}
