/*
 * Builds a fixed set of in-memory sample data for login results, a player and a set of master
 * tables. The constructor sets the result flags and an error code and fills the object properties
 * from the Create methods, so a new instance can be read at once. Every property has a public
 * setter, so callers can replace any part afterwards. Most of the code is in CreateMsManager,
 * which fills the info, gold, price, level, room and title collections of one new MsManager with
 * hard-coded rows, in a fixed order, and returns it.
 */
using System;
using System.Collections.Generic;

using Numer0n.Core;
using Numer0n.Core.Ms;
using Numer0n.Core.App;

namespace Numer0n.Core
{
	/// <summary>
	/// Each instance builds its own objects in its constructor, so two instances share no player or
	/// table objects.
	/// </summary>
	public class MockInfo 
	{
		/// <summary>
		/// These assignments can go in any order, because no Create method reads a property of this
		/// class.
		/// </summary>
		public MockInfo()
		{
			LoginResult 			= true;
			// The code is a string, so its leading zeros are kept exactly.
			LoginResultErrorCode 	= "0000";
			// CreateMsManager is private, so within this class the constructor is its only caller.
			MsManager 				= CreateMsManager();

			// All three bool results start true, the same as LoginResult.
			AppLoginResult 			= true;
			LoginBonusTitleInfo 	= CreateLoginBonusTitleInfo();
			PlayerInfo 				= CreatePlayerInfo();
			ContinueResult 			= true;
		}

		/// <summary>
		/// These are plain auto-properties with no checks, so null or any other value is stored as
		/// given.
		/// </summary>
		public bool 				LoginResult	{ get; set; }
		public string 				LoginResultErrorCode { get; set; }
		/// <summary>
		/// Replacing this one reference swaps every master table at once.
		/// </summary>
		public MsManager 			MsManager { get; set; }

		public bool 				AppLoginResult { get; set; }
		public BonusTitleInfo 		LoginBonusTitleInfo { get; set; }
		public PlayerInfo 			PlayerInfo { get; set; }
		public bool 				ContinueResult { get; set; }

		/// <summary>
		/// A new PlayerInfo is made on each call, so changing a returned object affects neither
		/// later calls nor the PlayerInfo property.
		/// </summary>
		public PlayerInfo CreatePlayerInfo()
		{
			// Item is filled by a nested initializer without new. That sets Change, Double and
			// HighAndLow on the object the Item getter already returns, so PlayerInfo must create
			// Item itself or this throws a NullReferenceException. The counts agree: 60 wins plus
			// 40 losses make the 100 confront count. Title is a 12-character pattern followed by
			// 500 zeros, 512 characters in all.
			return new PlayerInfo()
			{
				UserID 				= "1234567890",
				UserName 			= "AppUser",
				FacebookID			= "100000000000001",
				Title				= "100100101101" + new string('0', 500),
				ConfrontCount		= 100,
				WinCount 			= 60,
				LostCount			= 40,
				Exp					= 123,
				PlayerAuth			= PlayerAuth.Special,
				PlayerKind			= PlayerKind.Facebook,
				InvitationNum		= 3,
				TotalChipCount		= 12345,
				Ticket				= 10,
				Chip 				= 1234,
				Gold				= 55,
				Level				= 2,
				IconImage			= "000",
				FirstLogin			= false,
				Ranking				= 1234,
				Item				= { Change = 1, Double = 1, HighAndLow = 1 },
			};
		}

		/// <summary>
		/// It returns a default-constructed instance with no members set.
		/// </summary>
		public BonusTitleInfo CreateLoginBonusTitleInfo()
		{
			BonusTitleInfo result = new BonusTitleInfo();
			return result;
		}

		/// <summary>
		/// This relies on the MsManager constructor to create each table object and its Items
		/// collection, because every Add below goes through those members with no null check.
		/// </summary>
		MsManager CreateMsManager()
		{
			MsManager result = new MsManager();

			// Five info rows, with i running from 1 to 5.
			for(int i = 1; i <= 5; i++)
			{
				MsInfoItem item = new MsInfoItem();
				// string.Format inserts i, so each row gets its own pair of file names: i = 2
				// gives title2.PNG and detail2.PNG.
				item.FileName = string.Format("title{0}.PNG", i);
				item.DetFileName = string.Format("detail{0}.PNG", i);
				// The same start and end dates are repeated on every info, gold, price and room
				// row in this method, so all of those rows share one validity window.
				item.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
				item.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
				result.MsInfo.Items.Add(item);
			}

			// Five gold rows, built the same way as the info rows.
			for(int i = 1; i <= 5; i++)
			{
				MsGoldItem item = new MsGoldItem();
				// The custom numeric format pads with leading zeros to the width of the format
				// string, so i = 3 gives a run of zeros ending in 3.
				item.ProductID = ((long)i).ToString("0000000000000000");
				// Price and Num both equal i * 85, so across the loop they run 85, 170, 255, 340
				// and 425.
				item.Price = i * 85;
				item.Num = i * 85;
				item.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
				item.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
				result.MsGold.Items.Add(item);
			}

			// First price group: ItemID 00002, ItemClass 03, with SubID and Sort both going from 1
			// to 5. In each row of this group Num is twice Price, from 100 for 50 up to 1000 for
			// 500. Every price row in this method has Priority 1 and MonetaryUnit 01.
			MsPriceItem priceItem = new MsPriceItem();
			// ItemID, SubID, ItemClass and MonetaryUnit are strings, so their leading zeros are
			// part of the value.
			priceItem.ItemID = "00002";
			priceItem.SubID = "1";
			priceItem.ItemClass = "03";
			priceItem.Sort = 1;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 50;
			priceItem.Num = 100;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);

			// The variable is reused, but each row is a new instance, so rows already in the list
			// are not changed.
			priceItem = new MsPriceItem();
			priceItem.ItemID = "00002";
			priceItem.SubID = "2";
			priceItem.ItemClass = "03";
			priceItem.Sort = 2;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 100;
			priceItem.Num = 200;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);

			priceItem = new MsPriceItem();
			priceItem.ItemID = "00002";
			priceItem.SubID = "3";
			priceItem.ItemClass = "03";
			priceItem.Sort = 3;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 150;
			priceItem.Num = 300;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);

			priceItem = new MsPriceItem();
			priceItem.ItemID = "00002";
			priceItem.SubID = "4";
			priceItem.ItemClass = "03";
			priceItem.Sort = 4;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 300;
			priceItem.Num = 600;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);

			priceItem = new MsPriceItem();
			priceItem.ItemID = "00002";
			priceItem.SubID = "5";
			priceItem.ItemClass = "03";
			priceItem.Sort = 5;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 500;
			priceItem.Num = 1000;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);
			// Second group: ItemID 00001, ItemClass 02, with the same five prices as the first
			// group. Here Num is Price divided by 10, so 50 gives 5 and 500 gives 50.
			priceItem = new MsPriceItem();
			priceItem.ItemID = "00001";
			priceItem.SubID = "1";
			priceItem.ItemClass = "02";
			priceItem.Sort = 1;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 50;
			priceItem.Num = 5;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);

			priceItem = new MsPriceItem();
			priceItem.ItemID = "00001";
			priceItem.SubID = "2";
			priceItem.ItemClass = "02";
			priceItem.Sort = 2;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 100;
			priceItem.Num = 10;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);

			priceItem = new MsPriceItem();
			priceItem.ItemID = "00001";
			priceItem.SubID = "3";
			priceItem.ItemClass = "02";
			priceItem.Sort = 3;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 150;
			priceItem.Num = 15;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);

			priceItem = new MsPriceItem();
			priceItem.ItemID = "00001";
			priceItem.SubID = "4";
			priceItem.ItemClass = "02";
			priceItem.Sort = 4;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 300;
			priceItem.Num = 30;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);

			priceItem = new MsPriceItem();
			priceItem.ItemID = "00001";
			priceItem.SubID = "5";
			priceItem.ItemClass = "02";
			priceItem.Sort = 5;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 500;
			priceItem.Num = 50;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);

			//チケットの情報を入れる。 
			priceItem = new MsPriceItem();
			// Third group, all ItemClass 01: six ItemIDs, each with a SubID 1 row and a SubID 2
			// row. Sort counts from 1 to 12 across the whole group instead of restarting for each
			// ItemID. Every SubID 1 row has Price 35 and Num 1; most SubID 2 rows have Price 180
			// and Num 6.
			priceItem.ItemID = "00150";
			priceItem.SubID = "1";
			priceItem.ItemClass = "01";
			priceItem.Sort = 1;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 35;
			priceItem.Num = 1;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);
			
			priceItem = new MsPriceItem();
			priceItem.ItemID = "00150";
			priceItem.SubID = "2";
			priceItem.ItemClass = "01";
			priceItem.Sort = 2;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 180;
			priceItem.Num = 6;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);
			
			priceItem = new MsPriceItem();
			priceItem.ItemID = "00130";
			priceItem.SubID = "1";
			priceItem.ItemClass = "01";
			// Sort goes on from the previous ItemID's rows, so this ItemID starts at 3.
			priceItem.Sort = 3;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 35;
			priceItem.Num = 1;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);
			
			priceItem = new MsPriceItem();
			priceItem.ItemID = "00130";
			priceItem.SubID = "2";
			priceItem.ItemClass = "01";
			priceItem.Sort = 4;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 180;
			priceItem.Num = 1;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);
			
			priceItem = new MsPriceItem();
			priceItem.ItemID = "00160";
			priceItem.SubID = "1";
			priceItem.ItemClass = "01";
			priceItem.Sort = 5;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 35;
			priceItem.Num = 1;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);
			
			priceItem = new MsPriceItem();
			priceItem.ItemID = "00160";
			priceItem.SubID = "2";
			priceItem.ItemClass = "01";
			priceItem.Sort = 6;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 180;
			priceItem.Num = 6;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);
			
			priceItem = new MsPriceItem();
			priceItem.ItemID = "00120";
			priceItem.SubID = "1";
			priceItem.ItemClass = "01";
			priceItem.Sort = 7;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 35;
			priceItem.Num = 1;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);
			
			priceItem = new MsPriceItem();
			priceItem.ItemID = "00120";
			priceItem.SubID = "2";
			priceItem.ItemClass = "01";
			priceItem.Sort = 8;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 180;
			priceItem.Num = 6;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);
			
			priceItem = new MsPriceItem();
			priceItem.ItemID = "00110";
			priceItem.SubID = "1";
			priceItem.ItemClass = "01";
			priceItem.Sort = 9;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 35;
			priceItem.Num = 1;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);
			
			priceItem = new MsPriceItem();
			priceItem.ItemID = "00110";
			priceItem.SubID = "2";
			priceItem.ItemClass = "01";
			priceItem.Sort = 10;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 380;
			priceItem.Num = 6;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);
			
			priceItem = new MsPriceItem();
			priceItem.ItemID = "00170";
			priceItem.SubID = "1";
			priceItem.ItemClass = "01";
			priceItem.Sort = 11;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 35;
			priceItem.Num = 1;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);
			
			priceItem = new MsPriceItem();
			priceItem.ItemID = "00170";
			priceItem.SubID = "2";
			priceItem.ItemClass = "01";
			priceItem.Sort = 12;
			priceItem.Priority = 1;
			priceItem.MonetaryUnit = "01";
			priceItem.Price = 180;
			priceItem.Num = 6;
			priceItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			priceItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsPrice.Items.Add(priceItem);

			// Builds 99 level rows: i runs from 0 to 98, so Level goes from 1 to 99 and Low is i *
			// 100; for example, i = 4 gives Level 5 with Low 400.
			for(int i = 0; i < 99; i++)
			{
				MsLevelItem item = new MsLevelItem();
				item.Level = i + 1;
				item.Low = i * 100;
				item.High = 199;
				result.MsLevel.Items.Add(item);
			}

			// The GOLD room has Bet 0. Rooms 0001 to 0004 each bet ten times the one before, from
			// 10 up to 10000.
			MsRoomItem roomItem = new MsRoomItem();
			roomItem.RoomID = "GOLD";
			roomItem.Bet = 0;
			roomItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			roomItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsRoom.Items.Add(roomItem);

			roomItem = new MsRoomItem();
			roomItem.RoomID = "0001";
			roomItem.Bet = 10;
			roomItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			roomItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsRoom.Items.Add(roomItem);

			roomItem = new MsRoomItem();
			roomItem.RoomID = "0002";
			roomItem.Bet = 100;
			roomItem.StartDate = new DateTime( 2012, 1, 1, 0, 0, 0);
			roomItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsRoom.Items.Add(roomItem);
			
			roomItem = new MsRoomItem();
			roomItem.RoomID = "0003";
			roomItem.Bet = 1000;
			roomItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			roomItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsRoom.Items.Add(roomItem);
			
			roomItem = new MsRoomItem();
			roomItem.RoomID = "0004";
			roomItem.Bet = 10000;
			roomItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			roomItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsRoom.Items.Add(roomItem);

			// The last three rooms have their own bets of 30, 100 and 10. Bets are not unique
			// across rooms: 100 and 10 also belong to rooms 0002 and 0001.
			roomItem = new MsRoomItem();
			roomItem.RoomID = "IG01";
			roomItem.Bet = 30;
			roomItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			roomItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsRoom.Items.Add(roomItem);
			
			roomItem = new MsRoomItem();
			roomItem.RoomID = "IC01";
			roomItem.Bet = 100;
			roomItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			roomItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsRoom.Items.Add(roomItem);
			
			roomItem = new MsRoomItem();
			roomItem.RoomID = "IT01";
			roomItem.Bet = 10;
			roomItem.StartDate = new DateTime(2012, 1, 1, 0, 0, 0);
			roomItem.EndDate = new DateTime(2100, 12, 23, 23, 59, 59);
			result.MsRoom.Items.Add(roomItem);
			
			//初期段位の登録
			MsTitleItem[] items = new MsTitleItem[]
			{
				new MsTitleItem(0001, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0002, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0003, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0004, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0005, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0006, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0007, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0008, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0009, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0010, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0011, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0012, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0013, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0014, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0015, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0016, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0017, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0018, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0019, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0020, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0021, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0022, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0023, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0024, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0025, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0026, 1, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0027, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0028, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0029, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0030, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0031, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0032, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0033, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0034, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0035, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0036, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0037, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0038, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0039, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0040, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0041, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0042, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0043, 2, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0044, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0045, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0046, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0047, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0048, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0049, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0050, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0051, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0052, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0053, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0054, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0055, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0056, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0057, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0058, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0059, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0060, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0061, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0062, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0063, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0064, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0065, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0066, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0067, 3, DateTime.MinValue, DateTime.MaxValue),
				new MsTitleItem(0068, 3, DateTime.MinValue, DateTime.MaxValue)
			};
			// The title array holds 68 entries with IDs 1 to 68. The second argument is 1 for IDs
			// 1 to 26, 2 for 27 to 43 and 3 for 44 to 68. Every entry runs from DateTime.MinValue
			// to DateTime.MaxValue. Literals such as 0001 are ordinary decimal ints in C#, so the
			// leading zeros do not change the value.
			result.MsTitle.Items.AddRange(items);
			// The constructor stores this manager in MsManager, and that property is the only
			// reference the class keeps to these rows.
			return result;
		}
	}
}
