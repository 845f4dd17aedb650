// The start: does the Unity engine's part. It builds the scene in code, calls the scripts as the
// engine would, runs one frame for each line of standard input (its letters are the keys held in
// that frame) and prints what the screen would show. Run it from the project folder.
using System;
using System.Collections.Generic;
using UnityEngine;

// Builds a scene of game objects and wires their components by field, then plays the engine: Awake
// on every scene object, then Start, a few direct calls, and one Update per input line. After each
// Update, the owned view's observed data is handed to the remote view. The labels, sprite fill and
// coin count are printed once input ends. Messages reach objects in the order they were added.
List<GameObject> scene = new List<GameObject>();
GameObject Add(string name)
{
    GameObject gameObject = new GameObject(name);
    scene.Add(gameObject);
    return gameObject;
}

GameObject gameManager = Add("GameManager");
ShopManager shopManager = gameManager.AddComponent<ShopManager>();
gameManager.AddComponent<GameManager>().shopManager = shopManager;

GameObject matchMaking = Add("MatchMaking");
UILabel playerIdLbl = matchMaking.AddComponent<UILabel>();
matchMaking.AddComponent<MatchMaking>().playerIdLbl = playerIdLbl;

GameObject goldCoinPack = Add("GoldCoinPack");
UIGoldCoinPack pack = goldCoinPack.AddComponent<UIGoldCoinPack>();
// GCAmount and Cost are made without Add, so they stay off the scene list and get no Awake, Start
// or Update.
pack.GCAmount = new GameObject("GCAmount").AddComponent<UILabel>();
pack.cost = new GameObject("Cost").AddComponent<UILabel>();

GameObject fill = Add("Fill");
UISprite sprite = fill.AddComponent<UISprite>();
fill.AddComponent<UIFillSprite>().fillAmount = 0.75f;

GameObject assSaverObject = Add("AssSaver");
AssSaver assSaver = assSaverObject.AddComponent<AssSaver>();

KeyMap[] keyMap =
{
    new KeyMap { key = KeyCode.B, massage = new MessageData { receiver = goldCoinPack, methodName = "BuyGoldCoin" } },
    new KeyMap { key = KeyCode.L, massage = new MessageData { receiver = assSaverObject, methodName = "DoSaveOurAssesFromLorbetia" } },
};
// Both players share one keyMap array and differ only in isMine.
PhotonView AddPlayer(string name, bool isMine)
{
    GameObject player = Add(name);
    PhotonView view = player.AddComponent<PhotonView>();
    view.isMine = isMine;
    KeyLogger keyLogger = player.AddComponent<KeyLogger>();
    keyLogger.keyLogger = true;
    keyLogger.keyMap = keyMap;
    return view;
}
PhotonView owned = AddPlayer("Player", true);
PhotonView remote = AddPlayer("Player (remote)", false);
// Set before Awake and Start run, so any script checking it in those messages sees a ready
// connection.
PhotonNetwork.connectedAndReady = true;

// Every object gets Awake before any gets Start.
scene.ForEach(gameObject => gameObject.SendMessage("Awake"));
scene.ForEach(gameObject => gameObject.SendMessage("Start"));

new Player(null, null, 0, 0, new string[0], null, 0, 0).SetPhotonPlayer();
pack.UiGoldCoinPackInit(new GoldCoinPack { GCAmount = 1200, cost = 1234567 });
assSaver.DoSaveOurAssesFromLorbetia();
assSaver.ToJsonByAssSaver(new AssSaver.Fixture("2", "4", new List<int> { 1, 2, 3 }, new List<AssSaver.NewBoardWords>(), new List<string> { "سیب" }));

string line;
while ((line = Console.ReadLine()) != null)
{
    // Last frame's keys are cleared first, so an empty line is a frame with nothing held. For
    // example, "bx" holds only B: the parse ignores case, and x names no KeyCode.
    Input.held.Clear();
    foreach (char letter in line)
    {
        if (Enum.TryParse(letter.ToString(), true, out KeyCode key))
        {
            Input.held.Add(key);
        }
    }
    scene.ForEach(gameObject => gameObject.SendMessage("Update"));

    // Photon's part: what the owned view's observed components write reaches the remote ones.
    Queue<object> data = new Queue<object>();
    // The queue is new each frame. The owned components enqueue and the remote ones dequeue in
    // list order, so the two lists must line up, or ReceiveNext reads the wrong value or finds the
    // queue empty.
    owned.ObservedComponents.ForEach(component => ((IPunObservable)component).OnPhotonSerializeView(new PhotonStream(true, data), new PhotonMessageInfo()));
    remote.ObservedComponents.ForEach(component => ((IPunObservable)component).OnPhotonSerializeView(new PhotonStream(false, data), new PhotonMessageInfo()));
}

Console.WriteLine("GCAmount: " + pack.GCAmount.text);
Console.WriteLine("cost: " + pack.cost.text);
Console.WriteLine(playerIdLbl.text);
Console.WriteLine("fillAmount: " + sprite.fillAmount);
Console.WriteLine("gold coins: " + shopManager.goldCoins);
