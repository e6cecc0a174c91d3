/*
 * Pairs a PlayerMiniPokerModel, holding a username, money change and type byte, with an
 * AwardsVongQuay result; both are settable.
 */
using Utility;

namespace Utility
{
    public class FinishMiniPokerModel
    {
        public FinishMiniPokerModel()
        {
        }

        public PlayerMiniPokerModel player { get; set; }
        public AwardsVongQuay result { get; set; }
    }

    public class PlayerMiniPokerModel
    {
        public string username { get; set; }
        public long moneyExchange { get; set; }
        public byte type { get; set; }
    }
}
