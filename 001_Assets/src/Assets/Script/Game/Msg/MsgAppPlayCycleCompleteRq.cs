/*
 * Defines the play-cycle-complete message pair: the request builds a four-field body, and the
 * reply takes its layout from its base class.
 */
using Numer0n.Lib.Msg;

namespace Numer0n.Core.Msg
{
	public class MsgAppPlayCycleCompleteRq : MsgNumer0nBase
	{
		public MsgAppPlayCycleCompleteRq() : base("MsgAppPlayCycleCompleteRq", "2001", "RQ")
		{
			NmMessageTemplate messageTemplate = new NmMessageTemplate("Body");
            messageTemplate.AddItem(new INmMessageTemplateItem[] {
				new NmMessageTemplateItem("UserID", 10),
				new NmMessageTemplateItem("UserName", 10),
				new NmMessageTemplateItem("IconID", 3),
				new NmMessageTemplateItem("Skipped", 1),
            });
            CreateNm(messageTemplate);
		}
	}

	public class MsgAppPlayCycleCompleteCf : MsgAppGameResult
	{
		/// <summary>
		/// Adds no items of its own; its code 2002 follows the request's 2001.
		/// </summary>
		public MsgAppPlayCycleCompleteCf() : base("MsgAppPlayCycleCompleteCf", "2002", "NT")
		{
		}
	}
}
