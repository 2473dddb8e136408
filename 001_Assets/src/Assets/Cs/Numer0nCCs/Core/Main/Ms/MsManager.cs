/*
 * Holds one table of each master data kind. All of them are created empty in the constructor and
 * cannot be replaced from outside, so callers fill or read their Items.
 */
namespace Numer0n.Core.Ms
{
    public class MsManager
    {
        public MsManager()
        {
            MsInfo = new MsInfo();
            MsGold = new MsGold();
            MsPrice = new MsPrice();
            MsLevel = new MsLevel();
            MsGameSetting = new MsGameSetting();
            MsRoom = new MsRoom();
            MsTitle = new MsTitle();
        }

        public MsInfo MsInfo { get; private set; }
        public MsGold MsGold { get; private set; }
        public MsPrice MsPrice { get; private set; }
        public MsLevel MsLevel { get; private set; }
        public MsGameSetting MsGameSetting { get; private set; }
        public MsRoom MsRoom { get; private set; }
        public MsTitle MsTitle { get; private set; }
    }
}
