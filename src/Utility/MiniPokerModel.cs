/*
 * Request and response shapes in the Utility namespace. StartMiniPokerModel is the only one with
 * logic: it builds an ActionBase request carrying a bet and a currency. AwadsModel entries are
 * shared by ItemsInforModel and OpentCofferModel.
 */
using Utility;

namespace Utility
{
    public class StartMiniPokerModel : ActionBase
    {
        public StartMiniPokerModel(long _betting, string _currency)
        {
            // Fixes the inherited command byte to COMMAND_GAMEPLAY and action to 0, so instances
            // differ only in betting and currency.
            this.command = (byte)SupportedCommand.COMMAND_GAMEPLAY;

            this.action = 0;

            this.betting = _betting;

            this.currency = _currency;
        }

        public long betting { get; set; }

        public string currency { get; set; }
    }

    public class AwadsModel
    {
        public AwadsModel()
        { }
        public byte number { get; set; }
        public int ratio { get; set; }
        public byte awardType { get; set; }
        public byte pot { get; set; }
        public byte id { get; set; }
    }

    public class ItemsInforModel
    {
        public ItemsInforModel(){}
        public AwadsModel[] awards { get; set; }
        public byte id { get; set; }
        public PlayerHandBaCayModel player { get; set; }
        public long time { get; set; }
        public string[] lotteryCodes { get; set; }
    }

    public class OpentCofferModel{
        public OpentCofferModel() { }
        public SummaryModel summary { get; set; }
        public AwadsModel[] results { get; set; }
    }
}
