/*
 * Holds the working state of a move while it is being built: the board move, the letters placed so
 * far, the current dictionary node, the count of new tiles and the running scores. Clone lets one
 * partial move be copied into separate branches that are extended on their own.
 */
using System;
using System.Text;
using Torbevik.GameLogic.DictServices;

namespace Torbevik.GameLogic
{
	class SecondaryWordData
	{
		internal bool wouldFormWord;
		internal int numberThatScore;
		internal int[] scorePlusOne = new int[26];
		
		public SecondaryWordData(){
		}
	}

    class BuildingBoardMove : ICloneable
    {
        internal BoardMove boardMove;
        internal StringBuilder buildingWordToPlay;
        internal Node node;
        internal int newTilesPlayed;
        internal bool formedValidPlay;
        internal int primaryWordMultiplier;
        internal int primaryWordScore;
        internal int secondaryWordScores;

        /// <summary>
        /// Value fields are copied directly, while the board move and node come from their own
        /// Clone calls. The word is rebuilt into a new StringBuilder, so appending to the clone's
        /// word leaves this move's word unchanged.
        /// </summary>
        public object Clone()
        {
            BuildingBoardMove clone = new BuildingBoardMove();
            clone.boardMove = (BoardMove) boardMove.Clone();
            clone.buildingWordToPlay = new StringBuilder(buildingWordToPlay.ToString());
            clone.node = (Node) node.Clone();
            clone.newTilesPlayed = newTilesPlayed;
            clone.formedValidPlay = formedValidPlay;
            clone.primaryWordMultiplier = primaryWordMultiplier;
            clone.primaryWordScore = primaryWordScore;
            clone.secondaryWordScores = secondaryWordScores;
            return clone;
        }
    }
}
