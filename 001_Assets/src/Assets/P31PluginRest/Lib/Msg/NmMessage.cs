/*
 * Builds a message tree from a template and renders the message's bytes as text. Create walks the
 * template recursively. A nested template becomes a plain group when its loop count is 1, and
 * otherwise a loop manager holding that many copies of the group. A leaf template item becomes a
 * message item carrying its name, size, type and size counter, and every node is created with this
 * message as its owner. GetStringValue decodes the bytes from GetByteValue with the Encoding
 * property, which starts as UTF-8.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Numer0n.Lib.Msg
{
	/// <summary>
	/// メッセージクラスです。
	/// </summary>
	public class NmMessage : NmMessageGroup, IEnumerable<NmMessageNode>, INmMessage
	{
		private Encoding m_encoding;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="strName">名前</param>
		public NmMessage(string strName) : base(null, strName)
		{
			m_encoding = Encoding.UTF8;
		}
		
		/// <summary>
		/// 文字エンコーディングを取得、設定します。
		/// </summary>
		public Encoding Encoding
		{
			get { return m_encoding; }
			set { m_encoding = value; }
		}

		/// <summary>
		/// このメッセージをテンプレートより作成します。
		/// </summary>
		/// <param name="template">メッセージテンプレート</param>
		public void Create(NmMessageTemplate template)
		{
			Create(template, this);
		}

		/// <summary>
		/// このメッセージをテンプレートより作成します。
		/// </summary>
		/// <param name="template">メッセージテンプレート</param>
		/// <param name="group">グループ</param>
		private void Create(NmMessageTemplate template, NmMessageGroup group)
		{
			foreach (INmMessageTemplateItem templateItem in template)
			{
				if (templateItem is NmMessageTemplate)
				{
					NmMessageTemplate childTemplate = (NmMessageTemplate)templateItem;

					// For example, LoopCount 3 gives one loop manager with three identically built
					// child groups. A count of 0 or less makes the for loop run zero times, so the
					// manager has no groups.
					if (childTemplate.LoopCount == 1)
					{
						NmMessageGroup newGroup = new NmMessageGroup(this, childTemplate.Name);
						Create(childTemplate, newGroup);
						group.Add(newGroup);
					}
					else
					{
						NmMessageLoopManager newGroup = new NmMessageLoopManager(this, childTemplate.Name, childTemplate.LoopCount, childTemplate.LoopCounterName);

						for (int i = 0; i < childTemplate.LoopCount; i++)
						{
							NmMessageGroup childGroup = new NmMessageGroup(this, childTemplate.Name);
							Create(childTemplate, childGroup);
							newGroup.Add(childGroup);
						}
						group.Add(newGroup);
					}
				}
				else
				{
					NmMessageTemplateItem childTemplate = (NmMessageTemplateItem)templateItem;
					NmMessageItem newItem = new NmMessageItem(this, childTemplate.Name, childTemplate.Size, childTemplate.Type, childTemplate.SizeCounter);
					group.Add(newItem);
				}
			}
		}
		
		public override string GetStringValue()
		{
			byte[] byteValue = GetByteValue();
			return Encoding.GetString(byteValue);
		}

		string INmMessage.Name { get { return Name; } }
	}
}
