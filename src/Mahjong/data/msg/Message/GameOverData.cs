/*
 * Plain end-of-game data containers: GameOverData holds integer totals, two arrays and a list of
 * GameOverHand entries, each a typed byte list with an integer.
 */
using System.Collections.Generic;
namespace Message
{
	public class GameOverHand
    {
        public GameOverHandType type;
        public List<byte> hand = new List<byte>();
        public int hu;

        public GameOverHand() { }
    }
    public class GameOverData
    {
        public int id;
        public int Fan;
        public int He;
        public int Hu;
        public List<GameOverHand> hands = new List<GameOverHand>();
        /// <summary>
        /// Unlike the lists, both arrays start null and must be assigned before being read.
        /// </summary>
        public int[] ID;
        public int[] grade;

        public GameOverData() { }
    }
}
