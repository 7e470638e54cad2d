using System;
using Torbevik.GameLogic;

namespace Torbevik.Display
{
    /// <summary>
    /// A play shown in the duplicate list, ordered by its position rating.
    /// </summary>
    class BoardMoveInList : IComparable
    {
        public bool userAdded;

        public BoardMove boardMove;

        public float positionRating;

        public override string ToString()
        {
            return boardMove.ToStringAndLeave();
        }
        public int CompareTo(object obj)
        {
            BoardMoveInList other = (BoardMoveInList)obj;
            // Arguments are reversed so sorting puts the highest position rating first.
            return other.positionRating.CompareTo(positionRating);
        }
    }
}
