// Stand-in for the game's server: users, farms and roadside shops kept in memory, answers as the client needs them (PROTOCOL.md §7), and the HTTP host of the data files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using BGCommand;
using BGFriendData;
using BGLoadingData;
using BGMagazine;
using BGMarket;
using BGMine;
using BGMysteryBox;
using BGNotification;
using BGOrderTable;
using BGProtocol;
using BGRpc;
using BGTurtleBoat;
using BGVisitor;

namespace GameServer
{
	public class StandIn
	{
		/// <summary>What the server received, in order: "BGRequest:requestSIGN_UP", "BGCommand:buildOnMap", "BGLoadingData", "GET /version.xml", …</summary>
		public readonly List<string> Received = new List<string>();
		public int TcpPort, HttpPort;

		class User { public string Login, Pass, FacebookID = "", GoogleID = ""; public BGLoadingDataResponse Farm; public BGMarketResponse Market; public BGOrderTableResponse Orders; public BGVisitorResponse Visitor; public BGTurtleBoatResponse Boat; public BGMysteryResponse Boxes; }

		static readonly Dictionary<string, Type> requestTypes = new Dictionary<string, Type> {
			{ "BGRequest", typeof(BGRequest) }, { "BGCommand", typeof(BGCommandRequest) }, { "BGLoadingData", typeof(BGLoadingDataRequest) },
			{ "BGMagazine", typeof(BGMagazineRequest) }, { "BGVisitor", typeof(BGVisitorRequest) }, { "BGMine", typeof(BGMineRequest) },
			{ "BGOrderTable", typeof(BGOrderTableRequest) }, { "BGMysteryBox", typeof(BGMysteryBoxRequest) }, { "BGMarket", typeof(BGMarketRequest) },
			{ "BGFriendData", typeof(BGFriendDataRequest) }, { "BGTurtleBoat", typeof(BGTurtleBoatRequest) }, { "BGNotification", typeof(BGNotificationRequest) } };
		const long OrderWait = 5 * 60 * 1000, AdTime = 3 * 60 * 60 * 1000, Day = 24 * 60 * 60 * 1000;

		readonly Dictionary<int, string> names = new Dictionary<int, string>();    // CommandInt -> ID of Network_BGClientCommands
		readonly Dictionary<string, string> idents = new Dictionary<string, string>(); // CommandStr of a msg… entry -> its answer identifier
		readonly Dictionary<string, string> startStates = new Dictionary<string, string>(); // building ID -> state it starts in (data files; none: under construction)
		readonly Dictionary<string, User> users = new Dictionary<string, User>();
		TcpListener tcp;
		HttpListener http;
		string dataFolder;
		XElement newFarm;

		/// <summary>Port 0 takes a free port (see TcpPort/HttpPort). Defaults: the game's data folder, its Network_BGClientCommands.xml, NewFarm.xml beside the server.</summary>
		public void Start(int tcpPort, int httpPort, string dataFolder = null, string commandsFile = null, string farmFile = null)
		{
			this.dataFolder = dataFolder ?? FindUp("001_Assets/src/Assets/Resources/TextAssets/ObjectsData");
			foreach (XElement e in XDocument.Load(commandsFile ?? Path.Combine(this.dataFolder, "Network_BGClientCommands.xml")).Descendants().Where(e => Val(e, "ID") != null))
			{
				string id = Val(e, "ID"), str = Val(e, "CommandStr");
				if (int.TryParse(Val(e, "CommandInt"), out int n) && n != 0) names[n] = id;
				if (id.StartsWith("msg") && !string.IsNullOrEmpty(str)) idents[str] = id.Substring(3);
			}
			foreach (string f in Directory.GetFiles(this.dataFolder, "Game_Building*.xml"))
				foreach (XElement e in XDocument.Load(f).Descendants().Where(e => e.Element("ID") != null && e.Element("TimeAction") != null))
					startStates[(string)e.Element("ID")] = (string)e.Element("TimeAction").Element("State");
			newFarm = XDocument.Load(farmFile ?? Path.Combine(AppContext.BaseDirectory, "NewFarm.xml")).Root;

			tcp = new TcpListener(IPAddress.Loopback, tcpPort);
			tcp.Start();
			TcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
			new Thread(() => { try { while (true) { TcpClient c = tcp.AcceptTcpClient(); new Thread(() => Serve(c)) { IsBackground = true }.Start(); } } catch (Exception) { } }) { IsBackground = true }.Start();

			if (httpPort == 0) { var probe = new TcpListener(IPAddress.Loopback, 0); probe.Start(); httpPort = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop(); }
			HttpPort = httpPort;
			http = new HttpListener();
			http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
			http.Start();
			new Thread(() => { try { while (true) { HttpListenerContext h = http.GetContext(); new Thread(() => ServeFile(h)) { IsBackground = true }.Start(); } } catch (Exception) { } }) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			tcp?.Stop();
			http?.Close();
		}

		static string FindUp(string relative)
		{
			foreach (string start in new[] { Environment.GetEnvironmentVariable("BG_GAME_ROOT"), Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = string.IsNullOrEmpty(start) ? null : new DirectoryInfo(start); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, relative))) return Path.Combine(d.FullName, relative);
			throw new DirectoryNotFoundException(relative + " not found above this folder: give the data folder (--data)");
		}

		static string Val(XElement e, string n) { return (string)e.Element(n) ?? (string)e.Attribute(n); }

		void Log(string s) { lock (Received) Received.Add(s); }

		// HTTP: version.xml and the data files, by file name, from the data folder (what BGAsyncDownloader asks data.example/backup.example for).
		void ServeFile(HttpListenerContext c)
		{
			Log("GET " + c.Request.Url.AbsolutePath);
			try
			{
				string file = Path.Combine(dataFolder, Path.GetFileName(Uri.UnescapeDataString(c.Request.Url.AbsolutePath)));
				if (File.Exists(file)) { byte[] b = File.ReadAllBytes(file); c.Response.ContentLength64 = b.Length; c.Response.OutputStream.Write(b, 0, b.Length); }
				else c.Response.StatusCode = 404;
				c.Response.Close();
			}
			catch (Exception e) { Console.WriteLine("GameServer: " + e.Message); }
		}

		// TCP: one length-prefixed BGWirePayload in, one out, per connection (as BGPayloadWorker writes and reads them).
		// A thread of its own per connection: the client caps the thread pool (BGThreadPool.InitThreadPool(1, 1)).
		void Serve(TcpClient c)
		{
			try
			{
				using (c)
				using (NetworkStream s = c.GetStream())
				{
					BGSerializer model = new BGSerializer();
					BGWirePayload payload = (BGWirePayload)model.DeserializeWithLengthPrefix(s, null, typeof(BGWirePayload), ProtoBuf.PrefixStyle.Base128, 0);
					if (payload?.rpcRequest == null) return;
					BGRpcResponse answer;
					lock (users) answer = Handle(model, payload.rpcRequest);
					model.SerializeWithLengthPrefix(s, new BGWirePayload { rpcResponse = answer }, typeof(BGWirePayload), ProtoBuf.PrefixStyle.Base128, 0);
				}
			}
			catch (Exception e) { Console.WriteLine("GameServer: " + e.Message); }
		}

		BGRpcResponse Handle(BGSerializer model, BGRpcRequest rpc)
		{
			string kind = idents.TryGetValue(rpc.messageIdentifier ?? "", out string k) ? k : rpc.messageIdentifier;
			if (!requestTypes.TryGetValue(kind ?? "", out Type type)) { Log(kind); return new BGRpcResponse(); }
			object request = model.Deserialize(new MemoryStream(rpc.requestBytes ?? new byte[0]), null, type);
			Log(request is BGRequest q ? kind + ":" + Name(q.id) : request is BGCommandRequest cq ? kind + ":" + Name(cq.commID) : kind);
			object response = Answer(model, request);
			if (response == null) return new BGRpcResponse(); // silent: the client drops an answer it has no identifier for
			MemoryStream ms = new MemoryStream();
			model.Serialize(ms, response);
			return new BGRpcResponse { messageIdentifier = kind, responseBytes = ms.ToArray() };
		}

		string Name(int id) { return names.TryGetValue(id, out string n) ? n : id.ToString(); }

		object Answer(BGSerializer m, object request)
		{
			switch (request)
			{
				case BGRequest r: return Request(r);
				case BGCommandRequest r: return Command(r);
				case BGLoadingDataRequest r:
				{
					// frienID: a friend's login (one not held, e.g. Stein, gets a new farm), or a Facebook / Google id (the farm another user
					// linked to it; none: no data). A Facebook id is all digits, a Google Play player id "g" and digits.
					User owner = string.IsNullOrEmpty(r.frienID) ? U(r.userID) : users.Values.FirstOrDefault(o => o.Login == r.frienID || o.Login != r.userID && (o.FacebookID == r.frienID || o.GoogleID == r.frienID));
					if (owner == null && Regex.IsMatch(r.frienID, "^g?[0-9]+$")) return new BGLoadingDataResponse { userID = r.userID, frienID = r.frienID, data = new BGLoadingDataUser() };
					owner = owner ?? U(r.frienID);
					BGLoadingDataResponse farm = (BGLoadingDataResponse)m.DeepClone(owner.Farm);
					farm.userID = r.userID;
					farm.frienID = r.frienID;
					Times(farm); // kept as start times, sent as elapsed ms
					return farm;
				}
				case BGMarketRequest r:
				{
					string owner = string.IsNullOrEmpty(r.frienID) ? r.userID : r.frienID;
					BGMarketResponse market = (BGMarketResponse)m.DeepClone(U(owner).Market);
					market.userID = owner;
					market.frienID = r.frienID;
					return market;
				}
				case BGMagazineRequest r:
				{
					BGMagazineResponse paper = new BGMagazineResponse { userID = r.userID };
					foreach (User o in users.Values.Where(o => o.Login != r.userID))
						for (int i = 0; i < o.Market.id_obj.Count; i++)
							if (o.Market.isAd[i] && !o.Market.sold[i])
								AddRow(paper, Row(("id_user", o.Login), ("id_obj", o.Market.id_obj[i]), ("level", Level(o)), ("name", FarmName(o)), ("typeID", o.Market.id_type[i]),
									("price", o.Market.price[i]), ("count", o.Market.count[i]), ("facebookID", o.FacebookID)));
					return paper;
				}
				case BGNotificationRequest r:
				{
					BGNotificationResponse news = new BGNotificationResponse { userID = r.userID };
					BGMarketResponse market = U(r.userID).Market;
					for (int i = 0; i < market.id_obj.Count; i++)
						if (market.sold[i])
							AddRow(news, Row(("id_type", "BGMarket"), ("id_notification", market.id_obj[i]), ("id_helper", market.id_buyer[i]), ("farmName", market.farmName[i]), ("facebookID", market.facebookID[i])));
					BGLoadingDataMap map = U(r.userID).Farm.map;
					for (int i = 0; i < map.id_obj.Count; i++)
						if (map.id_helper[i] != "" && map.slotCount[i] == 6) // a fruit tree growing the fruit a friend's watering gave (BuildingTypeProductionTree: slot 6)
							AddRow(news, Row(("id_type", "BGProductionTree"), ("id_notification", map.id_obj[i]), ("id_helper", map.id_helper[i]), ("farmName", map.farmName[i]),
								("facebookID", map.facebookID[i]), ("level", Level(U(map.id_helper[i])))));
					news.id_friend.Clear(); // not a column of the rows above: friends who need help, of whom the server knows none
					return news;
				}
				case BGFriendDataRequest r:
				{
					BGFriendDataResponse friends = new BGFriendDataResponse { userID = r.userID };
					foreach (User o in users.Values.Where(o => o.FacebookID != "" && r.facebookID.Contains(o.FacebookID)))
						AddRow(friends, Row(("facebookID", o.FacebookID), ("id_friend", o.Login), ("farmName", FarmName(o)), ("level", Level(o))));
					return friends;
				}
				case BGOrderTableRequest r:
				{
					BGOrderTableResponse orders = (BGOrderTableResponse)m.DeepClone(U(r.userID).Orders);
					orders.userID = r.userID;
					long now = Now;
					Shift(orders.timeEnd, t => Math.Max(0, t - now)); // kept as end times, sent as remaining ms
					while (U(r.userID).Orders.itemGold.timeEnd <= now) U(r.userID).Orders.itemGold.timeEnd += Day; // the golden order is a daily one
					orders.itemGold.timeEnd = U(r.userID).Orders.itemGold.timeEnd - now;
					return orders;
				}
				case BGVisitorRequest r:
				{
					User u = U(r.userID);
					if (string.IsNullOrEmpty(u.Visitor.id_obj)) u.Visitor.id_obj = NewId();
					BGVisitorResponse visitor = (BGVisitorResponse)m.DeepClone(u.Visitor);
					visitor.userID = r.userID;
					return visitor;
				}
				case BGMineRequest r: // a dig with the tool id_type finds what the farm file's <mine> gives that tool, each find a new UID
				{
					BGMineResponse finds = new BGMineResponse { userID = r.userID };
					foreach (XElement e in newFarm.Element("mine")?.Elements("row").Where(e => (string)e.Attribute("id_sub") == r.id_type) ?? Enumerable.Empty<XElement>()) { finds.id_type.Add((string)e.Attribute("id_type")); finds.id_obj.Add(NewId()); }
					return finds;
				}
				case BGTurtleBoatRequest r:
				{
					User owner = U(string.IsNullOrEmpty(r.friendID) ? r.userID : r.friendID);
					int dock = owner.Farm.map.id_obj.IndexOf("TurtleBoat");
					if (dock < 0 || owner.Farm.map.state[dock] != "BUILT") return null; // no boat before the dock is built: UITortugaBoat fills its boxes only for a built dock
					BGTurtleBoatResponse boat = (BGTurtleBoatResponse)m.DeepClone(owner.Boat);
					boat.userID = r.userID;
					boat.timeStart = Now - boat.timeStart; // kept as a start time, sent as elapsed ms
					return boat;
				}
				case BGMysteryBoxRequest r:
				{
					BGMysteryResponse boxes = (BGMysteryResponse)m.DeepClone(U(r.userID).Boxes);
					boxes.userID = r.userID;
					long now = Now;
					Shift(boxes.timeEnd, t => Math.Max(0, t - now)); // kept as end times, sent as remaining ms
					return boxes;
				}
			}
			return null;
		}

		BGResponse Request(BGRequest r)
		{
			switch (Name(r.id))
			{
				case "requestSIGN_UP":
					User u = NewUser("user" + (users.Count + 1), NewId());
					users[u.Login] = u;
					return new BGResponse { userID = u.Login, userPass = u.Pass };
				case "requestSIGN_IN":
					if (users.TryGetValue(r.userID, out User known) && known.Pass == r.userPass)
						return new BGResponse { id = 1000000, userID = r.userID, userPass = NewId() }; // userPass: the access token
					return new BGResponse { userID = r.userID };
				case "5674166": // the Facebook id of this user
					if (users.TryGetValue(r.userID, out User fb)) fb.FacebookID = r.data;
					break;
				case "5674167": // the Google id of this user
					if (users.TryGetValue(r.userID, out User g)) g.GoogleID = r.data;
					break;
			}
			return new BGResponse { id = 1000000, userID = r.userID };
		}

		BGCommandResponse Command(BGCommandRequest r)
		{
			User u = U(r.userID);
			BGLoadingDataMap map = u.Farm.map;
			BGMarketResponse shop = u.Market;
			BGCommandResponse res = new BGCommandResponse { userID = r.userID, commID = r.commID, isDone = true, data = "1000001" }; // 1000001: no gift
			int i = map.id_obj.IndexOf(r.itemID), s = shop.id_obj.IndexOf(r.itemID);
			switch (Name(r.commID))
			{
				case "productionTreePlant": // the overload that plants a tree on the map has no place
					if (r.placeID != "") break;
					goto case "buildOnMap";
				case "buildOnMap": case "buildOnMapDecorTiled": case "decor_build_on_map":
					AddRow(map, Row(("id_obj", r.itemID), ("id_type", r.typeID), ("x", r.x), ("y", r.y), ("timeStart", Now), ("slotCount", Name(r.commID) == "productionTreePlant" ? 1 : 0), // a new fruit tree's first fruit: slot 1, as the client counts
						("state", startStates.TryGetValue(r.typeID, out string st) ? st ?? "IN_PROGRESS" : "BUILT")));
					break;
				case "BuildMine": case "BuildSpecialBuilding": // no arguments: the client knows these two by the UIDs "Mine" and "TurtleBoat"
				{
					int k = map.id_obj.IndexOf(Name(r.commID) == "BuildMine" ? "Mine" : "TurtleBoat");
					if (k >= 0) { Set(map, "state", k, "IN_PROGRESS"); Set(map, "timeStart", k, Now); }
					break;
				}
				case "checkOnMap": if (i >= 0) Set(map, "state", i, "BUILT"); break;
				case "replaceOnMap": if (i >= 0) { Set(map, "x", i, r.x); Set(map, "y", i, r.y); } break;
				case "10010008": if (i >= 0) Set(map, "inverted", i, !map.inverted[i]); break; // flip
				case "10010003": if (i >= 0) Set(map, "removed", i, true); break;             // decor back to the store
				case "10010010": if (i >= 0) { Set(map, "removed", i, false); Set(map, "x", i, r.x); Set(map, "y", i, r.y); } break; // decor out of the store
				case "REMOVE_OBSTACLE": AddRow(map, Row(("id_obj", r.itemID), ("id_type", r.typeID))); break; // itemID is OBSTACLE_DELETED
				case "productionTreeCollect": if (i >= 0) { Set(map, "slotCount", i, map.slotCount[i] + 1); Set(map, "state", i, map.slotCount[i] == 4 || map.slotCount[i] == 7 ? "BUILT" : "IN_PROGRESS"); Set(map, "timeStart", i, Now); } break; // a fruit tree grows its next fruit, or is spent (slot 4 or 7)
				case "10100003": if (i >= 0) Set(map, "slotCount", i, map.slotCount[i] + 1); break; // a spent fruit tree asks for help
				case "10100005": if (i >= 0) RemoveRow(map, i); break;                                // a dead fruit tree cleared
				case "addAnim": AddRow(u.Farm.animals, Row(("id_obj", r.placeID), ("id_sub", r.itemID), ("id_type", r.typeID), ("state", "BUILT"), ("timeStart", Now))); break; // an animal in its paddock (placeID), hungry
				case "feedAnim": case "collectAnim": case "speedUpAnim": // fed: its product grows from now; collected: hungry again; sped up: the product is ready
				{
					int k = u.Farm.animals.id_sub.IndexOf(r.itemID);
					if (k >= 0) { Set(u.Farm.animals, "state", k, Name(r.commID) == "feedAnim" ? "IN_PROGRESS" : Name(r.commID) == "collectAnim" ? "BUILT" : "READY"); Set(u.Farm.animals, "timeStart", k, Now); }
					break;
				}
				case "10100004": // a friend's spent fruit tree watered (placeID = the friend): it grows its next fruit, the helper kept on the tree and among the friend's helpers
				{
					BGLoadingDataResponse friend = U(r.placeID).Farm;
					BGLoadingDataMap owner = friend.map;
					int k = owner.id_obj.IndexOf(r.itemID);
					if (k < 0) break;
					Set(owner, "slotCount", k, owner.slotCount[k] + 1); Set(owner, "state", k, "IN_PROGRESS"); Set(owner, "timeStart", k, Now);
					Set(owner, "id_helper", k, u.Login); Set(owner, "farmName", k, FarmName(u)); Set(owner, "facebookID", k, u.FacebookID);
					if (!friend.helpers.id_friend.Contains(u.Login)) AddRow(friend.helpers, Row(("id_friend", u.Login), ("farmName", FarmName(u)), ("level", Level(u)), ("facebookID", u.FacebookID)));
					break;
				}
				case "setFarmName": if (u.Farm.data.name.Count > 0) u.Farm.data.name[0] = r.itemID.Replace("''", "'"); break; // UIFarmName doubles a quote for the SQL insert, which stores one
				case "10060001": case "addItemShop": // put on sale: placeID "true" = advertised, x = price, y = count (BGClientHandler.RoadsideShopAddItem)
					AddRow(shop, Row(("id_obj", r.itemID), ("id_type", r.typeID), ("count", r.y), ("price", r.x), ("isAd", r.placeID == "true"), ("timeEnd", r.placeID == "true" ? Now + AdTime : 0)));
					break;
				case "ADV_ITEM_SHOP": // the client has no callback for it: kept, answered silently
					if (s >= 0) { Set(shop, "isAd", s, true); Set(shop, "timeEnd", s, Now + AdTime); }
					return null;
				case "10060002": case "10060006": // buy from a friend's / the bot's shop (placeID = owner)
				{
					BGMarketResponse owner = U(r.placeID).Market;
					int k = owner.id_obj.IndexOf(r.itemID);
					res.data = r.itemID;
					res.isDone = k >= 0 && !owner.sold[k];
					if (res.isDone) { Set(owner, "sold", k, true); Set(owner, "id_buyer", k, u.Login); Set(owner, "farmName", k, FarmName(u)); Set(owner, "facebookID", k, u.FacebookID); }
					break;
				}
				case "10060003": // collect the gold of a sold slot
					res.data = r.itemID;
					goto case "10060004";
				case "10060004": case "REM_ITEM_SHOP": if (s >= 0) RemoveRow(shop, s); break;
				case "roadsideShopAddSlot": shop.marketSize++; break;
				case "order_neigh_arrived": if (r.itemID == u.Visitor.id_obj) u.Visitor.arrived = true; break;
				case "order_neigh_done": case "order_neigh_cancel": // the next visitor is on the way (the client waits before it shows)
					if (r.itemID == u.Visitor.id_obj) { u.Visitor.id_obj = NewId(); u.Visitor.arrived = false; }
					break;
				case "10170003": case "10170005": // fill a box of one's own boat / of a friend's (placeID = boat, typeID = friend)
				{
					User owner = Name(r.commID) == "10170005" ? U(r.typeID) : u;
					BGTurtleBoatItem box = owner.Boat.item.Find(b => b.id_sub == r.itemID);
					res.isDone = box != null && box.state != "BUILT";
					if (res.isDone) { box.state = "BUILT"; if (owner != u) { box.id_helper = u.Login; box.name = FarmName(u); box.facebookID = u.FacebookID; } }
					break;
				}
				case "10170004": // ask for help with a box
				{
					BGTurtleBoatItem box = u.Boat.item.Find(b => b.id_sub == r.itemID);
					if (box != null && !box.needHelp && u.Boat.helpCount < 3) { box.needHelp = true; u.Boat.helpCount++; }
					break;
				}
				case "10170002": // the boat sails: away for a while, back with the same boxes empty
					u.Boat.state = "IN_PROGRESS";
					u.Boat.timeStart = Now;
					u.Boat.helpCount = 0;
					foreach (BGTurtleBoatItem box in u.Boat.item) { box.state = ""; box.needHelp = false; box.id_helper = box.name = box.facebookID = ""; }
					break;
				case "10170006": // back at the dock
					u.Boat.state = "BUILT";
					u.Boat.timeStart = Now;
					break;
				case "collectMysteryBox": case "10150003": // opened or refused: the box is gone
					for (int k; (k = u.Boxes.id_obj.IndexOf(r.itemID)) >= 0; ) RemoveRow(u.Boxes, k);
					break;
				case "order_table_done": // the delivered order waits, done and out of its slot (index -1), until the courier's gold is collected
				{
					int k = u.Orders.id_obj.IndexOf(r.itemID);
					if (k < 0 || u.Orders.isDone[k]) break;
					foreach (var f in typeof(BGOrderTableResponse).GetFields().Where(f => f.FieldType.IsGenericType)) { IList l = (IList)f.GetValue(u.Orders); l.Add(l[k]); }
					Set(u.Orders, "isDone", u.Orders.id_obj.Count - 1, true);
					Set(u.Orders, "index", u.Orders.id_obj.Count - 1, -1);
					goto case "order_table_remove";
				}
				case "order_table_collect":
				{
					int k = u.Orders.id_obj.LastIndexOf(r.itemID);
					if (k >= 0 && u.Orders.isDone[k]) RemoveRow(u.Orders, k);
					break;
				}
				case "order_table_remove": // a new customer takes the slot after a wait
				{
					int k = u.Orders.id_obj.IndexOf(r.itemID);
					if (k >= 0) { u.Orders.id_obj[k] = NewId(); u.Orders.timeEnd[k] = Now + OrderWait; }
					break;
				}
			}
			return res;
		}

		// A known user, or the fresh farm of one the server does not hold (e.g. the shop bot).
		User U(string login) { return users.TryGetValue(login ?? "", out User u) ? u : NewUser(login, ""); }

		User NewUser(string login, string pass)
		{
			long now = Now;
			BGLoadingDataResponse farm = (BGLoadingDataResponse)Fill(new BGLoadingDataResponse(), newFarm);
			Times(farm); // the file gives elapsed ms
			BGOrderTableResponse orders = (BGOrderTableResponse)Fill(new BGOrderTableResponse(), newFarm.Element("orders"));
			for (int i = 0; i < orders.id_obj.Count; i++) { if (orders.id_obj[i] == "") orders.id_obj[i] = NewId(); orders.timeEnd[i] += now; }
			orders.itemGold.timeEnd += now;
			BGTurtleBoatResponse boat = (BGTurtleBoatResponse)Fill(new BGTurtleBoatResponse(), newFarm.Element("turtleBoat"));
			boat.timeStart = now - boat.timeStart;
			BGMysteryResponse boxes = (BGMysteryResponse)Fill(new BGMysteryResponse(), newFarm.Element("mysteryBox"));
			Shift(boxes.timeEnd, t => t + now);
			return new User { Login = login, Pass = pass, Farm = farm, Orders = orders,
				Market = (BGMarketResponse)Fill(new BGMarketResponse(), newFarm.Element("market")),
				Visitor = (BGVisitorResponse)Fill(new BGVisitorResponse(), newFarm.Element("visitor")), Boat = boat, Boxes = boxes };
		}

		// start time <-> elapsed ms: the same sum both ways
		static void Times(BGLoadingDataResponse f)
		{
			long now = Now;
			foreach (List<long> l in new[] { f.map.timeStart, f.crops.timeStart, f.animals.timeStart, f.products.timeStart }) Shift(l, t => now - t);
		}

		static void Shift(List<long> l, Func<long, long> f) { for (int i = 0; i < l.Count; i++) l[i] = f(l[i]); }
		static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); } }
		static string NewId() { return Guid.NewGuid().ToString(); }
		static int Level(User u) { return u.Farm.data.count.Count > 2 ? u.Farm.data.count[2] : 1; }
		static string FarmName(User u) { return u.Farm.data.name.Count > 0 ? u.Farm.data.name[0] : ""; }

		// The messages hold their tables as parallel lists, one list per column; a row adds one value to every list.
		static XElement Row(params (string, object)[] cells) { return new XElement("row", cells.Select(c => new XAttribute(c.Item1, c.Item2))); }

		static void AddRow(object msg, XElement row)
		{
			foreach (var f in msg.GetType().GetFields().Where(f => f.FieldType.IsGenericType))
			{
				Type t = f.FieldType.GetGenericArguments()[0];
				((IList)f.GetValue(msg)).Add(t.IsClass && t != typeof(string) ? Fill(Activator.CreateInstance(t), row) : Value((string)row.Attribute(f.Name), t));
			}
		}

		static void RemoveRow(object msg, int i)
		{
			foreach (var f in msg.GetType().GetFields().Where(f => f.FieldType.IsGenericType)) ((IList)f.GetValue(msg)).RemoveAt(i);
		}

		static void Set(object msg, string column, int i, object v) { ((IList)msg.GetType().GetField(column).GetValue(msg))[i] = v; }

		// Fills a message from XML: attributes are its single values, <row> children its table, a child named like a message field that message.
		// Every message field is made, present even when empty, as the client reads them all.
		static object Fill(object msg, XElement e)
		{
			foreach (var f in msg.GetType().GetFields())
			{
				Type t = f.FieldType;
				if (t.IsGenericType) continue;
				if (t.IsClass && t != typeof(string) && t != typeof(byte[])) f.SetValue(msg, Fill(Activator.CreateInstance(t), e?.Element(f.Name)));
				else if (e?.Attribute(f.Name) != null) f.SetValue(msg, Value((string)e.Attribute(f.Name), t));
			}
			foreach (XElement row in e?.Elements("row") ?? Enumerable.Empty<XElement>()) AddRow(msg, row);
			return msg;
		}

		static object Value(string s, Type t)
		{
			if (s == null) return t == typeof(string) ? "" : Activator.CreateInstance(t);
			return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}
	}
}
