/*
 * Holds one candidate move shown in a list, with its list row, rating and running totals. Sorting
 * a list of these puts the highest positionRating first.
 */
using System;
using System.Windows.Forms;
using Torbevik.GameLogic;

namespace Torbevik.Display
{
    class AvailableMoveInList : IComparable
    {

        public ListViewItem listViewItem;
        public bool userAdded;

        public GameMove gameMove;

        public float positionRating;
        public int iterations, totalEquity, totalPlayerScoreChange, totalOpponentScoreChange;

        public override string ToString()
        {
            return gameMove.ToStringAndLeave();
        }
        public int CompareTo(object obj)
        {
            AvailableMoveInList other = (AvailableMoveInList)obj;
            // The operands are swapped so the order is descending: ratings 3.0 and 5.0 sort as 5.0
            // first.
            return other.positionRating.CompareTo(positionRating);
        }
    }
}
