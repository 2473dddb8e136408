/*
 * Defines the shared frame for the game's messages: a message built through CreateNm is laid out
 * as a fixed-width header, an optional body and a two-byte footer, and InitializeNm fills in the
 * header and footer items. The kind and class codes given to the constructor are kept per instance
 * and written into the header each time it is initialized.
 */
using Numer0n.Lib.Msg;

namespace Numer0n.Core
{

    public abstract class MsgNumer0nBase: NmMessage
    {
        private string strMsgKind;
        private string strMsgClass;

        protected MsgNumer0nBase(string strName, string strMsgKind, string strMsgClass)
            : base(strName)
        {
            this.strMsgKind = strMsgKind;
            this.strMsgClass = strMsgClass;
        }

        /// <summary>
        /// Wraps the header template in an outer template with no other items, giving a message
        /// that holds the header alone.
        /// </summary>
        public static NmMessage CreateHeaderMessage()
        {
            NmMessage header = new NmMessage("Header");
            NmMessageTemplate headerBody = new NmMessageTemplate();
            headerBody.AddItem(CreateHeaderTemplate());
            header.Create(headerBody);
            return header;
        }

        /// <summary>
        /// Item sizes match the values InitializeNm writes: two bytes, a six-digit length, a
        /// 14-digit timestamp; the header sizes add up to 46.
        /// </summary>
        public static NmMessageTemplate CreateHeaderTemplate()
        {
            return new NmMessageTemplate("Header")
                .AddItem(new NmMessageTemplateItem("HeaderString", 2))
                .AddItem(new NmMessageTemplateItem("Length", 6))
                .AddItem(new NmMessageTemplateItem("Kind", 4))
                .AddItem(new NmMessageTemplateItem("Class", 2))
                .AddItem(new NmMessageTemplateItem("UserID", 10))
                .AddItem(new NmMessageTemplateItem("AppVersion", 8))
                .AddItem(new NmMessageTemplateItem("Sysdate", 14));
        }

        public static NmMessageTemplate CreateFooterTemplate()
        {
            return new NmMessageTemplate("Footer")
                .AddItem(new NmMessageTemplateItem("FooterString", 2));
        }

        /// <summary>
        /// A null body yields a frame of header and footer only, so messages without a body keep
        /// the same framing.
        /// </summary>
        public void CreateNm(NmMessageTemplate body)
        {
            NmMessageTemplate message = new NmMessageTemplate();
            if (body != null)
            {
                message.AddItem(CreateHeaderTemplate(), body, CreateFooterTemplate());
            }
            else
            {
                message.AddItem(CreateHeaderTemplate(), CreateFooterTemplate());
            }
            Create(message);
        }
        
        /// <summary>
        /// 初期化
        /// </summary>
        public void ClearNm()
        {
            // １バイトの空白電文で初期化
            Clear(Encoding.GetBytes(" "));
        }

        /// <summary>
        /// ヘッダとフッタの初期化
        /// </summary>
        public void InitializeNm(string strUserID)
        {
            ClearNm();
            SetByteValue("Header/HeaderString", new byte[] { 0x01, 0x02 });
            // Size is zero-padded to six digits, so a Size of 120 is written as 000120.
            SetStringValue("Header/Length",Size.ToString("000000"));
            SetStringValue("Header/Kind", strMsgKind);
            // With an empty or null ID, the UserID item keeps whatever ClearNm left in it.
            if (!string.IsNullOrEmpty(strUserID))
            {
                SetStringValue("Header/UserID", strUserID);
            }
            SetStringValue("Header/Class", strMsgClass);
            SetStringValue("Header/AppVersion", Numer0nSystem.BundleVersion);
            SetStringValue("Header/Sysdate", System.DateTime.Now.ToString("yyyyMMddHHmmss"));

            // フッタ部
            SetByteValue("Footer/FooterString", new byte[] { 0x03, 0x04 });
        }
        
    }
}
