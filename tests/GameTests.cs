/*
 * Drives the game's scripts in memory, with each test building objects and playing the engine's
 * part by sending Awake, Start and Update itself. The constructor gives every test a fresh
 * temporary working folder and resets the shared statics, and Dispose restores the old folder.
 * Helpers build key loggers, run frames, carry one view's serialized data to another through a
 * shared queue, and capture console output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

// The tests share static state (PlayerPrefs, PhotonNetwork, Input, instances, the working folder
// and standard output), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Records each call of A or B as a letter in log, so a test can count how often SendMessage
/// reached these private methods.
/// </summary>
public class Counter : MonoBehaviour
{
    public string log = "";

    void A() { log += "a"; }

    void B() { log += "b"; }
}

public class GameTests : IDisposable
{
    readonly string home = Directory.GetCurrentDirectory();
    /// <summary>
    /// A new empty temp folder per test, so Assets/Resources is absent unless the test creates it.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// xUnit makes a new instance per test, so this resets every static the tests touch; without it
    /// a paid flag, saved userId or held key would carry into the next test.
    /// </summary>
    public GameTests()
    {
        Directory.SetCurrentDirectory(folder);
        PlayerPrefs.DeleteAll();
        Input.held.Clear();
        PhotonNetwork.connectedAndReady = false;
        PhotonNetwork.AuthValues = null;
        PhotonNetwork.player = new PhotonPlayer();
        Billing.paid = false;
    }

    public void Dispose()
    {
        // Moves out of the temp folder before deleting it with all its contents.
        Directory.SetCurrentDirectory(home);
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter while action runs, which catches MonoBehaviour.print;
    /// the finally puts the real writer back even if action throws.
    /// </summary>
    static string Printed(Action action)
    {
        TextWriter stdout = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(stdout);
        }
        return output.ToString();
    }

    static KeyMap Map(KeyCode key, GameObject receiver, string methodName)
    {
        return new KeyMap { key = key, massage = new MessageData { receiver = receiver, methodName = methodName } };
    }

    /// <summary>
    /// Builds a player object with a PhotonView marked mine or not and a KeyLogger with logging on
    /// and the given map, then sends Start, since nothing else would.
    /// </summary>
    static KeyLogger KeyLogger(bool mine, params KeyMap[] keyMap)
    {
        GameObject player = new GameObject("Player");
        player.AddComponent<PhotonView>().isMine = mine;
        KeyLogger keyLogger = player.AddComponent<KeyLogger>();
        keyLogger.keyLogger = true;
        keyLogger.keyMap = keyMap;
        player.SendMessage("Start");
        return keyLogger;
    }

    /// <summary>
    /// One frame: Update goes to each logger in turn, reading whatever Input.held holds at that
    /// moment.
    /// </summary>
    static void Frame(params KeyLogger[] keyLoggers)
    {
        foreach (KeyLogger keyLogger in keyLoggers)
        {
            keyLogger.gameObject.SendMessage("Update");
        }
    }

    /// <summary>
    /// Runs each observed component of the logger's view on a stream over the shared queue: writing
    /// enqueues, and a later read dequeues what a write left, as the network would carry it.
    /// </summary>
    static void Serialize(KeyLogger keyLogger, bool write, Queue<object> data)
    {
        foreach (Component component in keyLogger.GetComponent<PhotonView>().ObservedComponents)
        {
            ((IPunObservable)component).OnPhotonSerializeView(new PhotonStream(write, data), new PhotonMessageInfo());
        }
    }

    /// <summary>
    /// Builds a pack UI with its two labels, then initializes it from a 1200-coin pack of the given
    /// cost.
    /// </summary>
    static UIGoldCoinPack Pack(int cost)
    {
        UIGoldCoinPack pack = new GameObject("Pack").AddComponent<UIGoldCoinPack>();
        pack.GCAmount = new GameObject("GCAmount").AddComponent<UILabel>();
        pack.cost = new GameObject("Cost").AddComponent<UILabel>();
        pack.UiGoldCoinPackInit(new GoldCoinPack { GCAmount = 1200, cost = cost });
        return pack;
    }

    [Fact]
    public void LevelWordsPrintsEachHiddenWordQuoted()
    {
        Directory.CreateDirectory("Assets/Resources/LevelData");
        // The first level lists two hidden words as an array; the second gives a single string
        // where an array is expected, and only the first's words are printed.
        File.WriteAllText("Assets/Resources/LevelData/1.txt",
            "{\"levelNumber\":\"1\",\"boardSize\":\"4\",\"Horoof\":{\"Items\":[1,2]},\"hidenWords\":{\"Items\":[\"سیب\",\"انار\"]},\"boardWords\":{\"Items\":[]}}");
        File.WriteAllText("Assets/Resources/LevelData/2.txt",
            "{\"levelNumber\":\"2\",\"boardSize\":\"4\",\"Horoof\":{\"Items\":[3]},\"hidenWords\":{\"Items\":\"به\"},\"boardWords\":{\"Items\":[]}}");

        string printed = Printed(() => new GameObject("AssSaver").AddComponent<AssSaver>().DoSaveOurAssesFromLorbetia());

        // Carriage returns are dropped so the check holds whatever line ending print writes.
        Assert.Equal("\"سیب\"\n\"انار\"\n", printed.Replace("\r", ""));
    }

    [Fact]
    public void LevelSaveWritesTheFixtureAndNeedsTheFolder()
    {
        AssSaver assSaver = new GameObject("AssSaver").AddComponent<AssSaver>();
        AssSaver.Fixture fixture = new AssSaver.Fixture("7", "5", new List<int> { 4, 2 },
            new List<AssSaver.NewBoardWords> { new AssSaver.NewBoardWords { word = "سیب", tiles = new List<AssSaver.Tile>() } },
            new List<string> { "سیب" });

        // Saving throws DirectoryNotFoundException until Assets/Resources/newlevels exists, so the
        // folder must be made first.
        Assert.Same(assSaver, assSaver.FromJson("{}"));
        Assert.Throws<DirectoryNotFoundException>(() => assSaver.ToJsonByAssSaver(fixture));

        Directory.CreateDirectory("Assets/Resources/newlevels");
        assSaver.ToJsonByAssSaver(fixture);

        // The file is named after levelNumber; fields keep declaration order, lists are plain
        // arrays, isOn defaults to false, and the word's letters stay unescaped.
        Assert.Equal("{\"levelNumber\":\"7\",\"boardSize\":\"5\",\"Horoof\":[4,2],\"boardWords\":[{\"tiles\":[],\"word\":\"سیب\",\"isOn\":false}],\"hidenWords\":[\"سیب\"]}",
            File.ReadAllText("Assets/Resources/newlevels/7.txt"));
    }

    [Fact]
    public void KeysOfflineFireTheirMappedMethodsEachFrame()
    {
        GameObject receiver = new GameObject("Receiver");
        Counter counter = receiver.AddComponent<Counter>();
        // B is mapped twice, to B and to A, so holding B fires both methods.
        KeyLogger keyLogger = KeyLogger(false, Map(KeyCode.A, receiver, "A"), Map(KeyCode.B, receiver, "B"), Map(KeyCode.B, receiver, "A"));

        // A held across two frames fires A once per frame, not once per press.
        Input.held.Add(KeyCode.A);
        Frame(keyLogger);
        Frame(keyLogger);
        Assert.Equal("aa", counter.log);

        counter.log = "";
        Input.held.Clear();
        Input.held.Add(KeyCode.B);
        Frame(keyLogger);
        Assert.Contains("b", counter.log);
        // Equal counts of a and b after one frame with B held show each of B's two entries fired
        // once, in either order.
        Assert.Equal(counter.log.Replace("a", "").Length, counter.log.Replace("b", "").Length);

        counter.log = "";
        Input.held.Clear();
        // With no key held nothing fires.
        Frame(keyLogger);
        Assert.Equal("", counter.log);
    }

    [Fact]
    public void KeysOverTheNetworkFireOnTheRemoteCopyOncePerPacket()
    {
        PhotonNetwork.connectedAndReady = true;
        GameObject ownerReceiver = new GameObject("Receiver");
        Counter ownerCounter = ownerReceiver.AddComponent<Counter>();
        GameObject remoteReceiver = new GameObject("Receiver");
        Counter remoteCounter = remoteReceiver.AddComponent<Counter>();
        KeyLogger owner = KeyLogger(true, Map(KeyCode.A, ownerReceiver, "A"));
        KeyLogger remote = KeyLogger(false, Map(KeyCode.A, remoteReceiver, "A"));
        Queue<object> data = new Queue<object>();

        Input.held.Add(KeyCode.A);
        // While connected, only the view marked mine reacts to the local keyboard; the remote copy
        // waits for data.
        Frame(owner, remote);
        Assert.Equal("a", ownerCounter.log);
        Assert.Equal("", remoteCounter.log);

        Serialize(owner, true, data);
        // A value of the wrong type follows the owner's packet, so the remote's second read must
        // print a message naming KeyCode[] and not throw.
        data.Enqueue("not keys");
        Input.held.Clear();
        string printed = Printed(() =>
        {
            Serialize(remote, false, data);
            Serialize(remote, false, data);
        });
        Assert.Contains("KeyCode[]", printed);

        // Two frames after one received packet fire the remote's A once, though Input.held is now
        // empty.
        Frame(owner, remote);
        Frame(owner, remote);
        Assert.Equal("a", remoteCounter.log);

        // A packet written with no key held clears the remote's keys, so a further frame adds
        // nothing on either side.
        Serialize(owner, true, data);
        Serialize(remote, false, data);
        Frame(owner, remote);
        Assert.Equal("a", remoteCounter.log);
        Assert.Equal("a", ownerCounter.log);
    }

    [Fact]
    public void MatchmakingIdIsMadeOnceSavedAndShown()
    {
        GameObject matchMaking = new GameObject("MatchMaking");
        matchMaking.AddComponent<MatchMaking>().playerIdLbl = matchMaking.AddComponent<UILabel>();
        // Sends Awake so MatchMaking.instance is set before SetPhotonPlayer runs.
        matchMaking.SendMessage("Awake");

        Player first = new Player(null, null, 0, 0, new string[0], null, 0, 0);
        first.SetPhotonPlayer();
        // The first call makes a non-empty id, saves it under userId and shows it on the label
        // after "id : ".
        Assert.False(string.IsNullOrEmpty(first.id));
        Assert.Equal(first.id, PlayerPrefs.GetString("userId", null));
        Assert.Equal("id : " + first.id, matchMaking.GetComponent<UILabel>().text);

        // A second Player reuses the saved id, and both PhotonNetwork.player and AuthValues carry
        // it.
        Player second = new Player(null, null, 0, 0, new string[0], null, 0, 0);
        second.SetPhotonPlayer();
        Assert.Equal(first.id, second.id);
        Assert.Equal(first.id, PhotonNetwork.player.UserId);
        Assert.Equal(first.id, PhotonNetwork.AuthValues.UserId);
    }

    [Fact]
    public void PlayerAndTeamTablesGiveBackWhatWasPut()
    {
        Player player = new Player("sara", "42", 120, 3, new[] { "gold" }, "owl", 1, 2);
        // A round trip through ToHashtable and FromHashtable must keep every field, checked
        // through ToString plus medals and avatar.
        Player back = Player.FromHashtable(player.ToHashtable());
        Assert.Equal(player.ToString(), back.ToString());
        Assert.Equal(player.medals, back.medals);
        Assert.Equal("owl", back.avatar);

        // The second member has no name; the expected text shows it as none name, with players
        // numbered from 0.
        Team team = new Team("red", new[] { player, new Player(null, "7", 0, 0, null, null, 1, 0) }, 9);
        Team teamBack = Team.FromHashtable(team.ToHashtable());
        Assert.Equal(team.ToString(), teamBack.ToString());
        Assert.Equal("red  9 player 0 = sara\nplayer 1 = none name\n", teamBack.ToString());

        // A table holding only score still builds a Player, with a null name.
        Assert.Null(Player.FromHashtable(new Hashtable { { "score", 1 } }).name);
    }

    [Fact]
    public void FillPutsFillAmountOnTheSprite()
    {
        GameObject fill = new GameObject("Fill");
        UISprite sprite = fill.AddComponent<UISprite>();
        fill.AddComponent<UIFillSprite>().fillAmount = 0.4f;
        // Start and Update are both sent, as the engine would, before the sprite's fill amount is
        // checked.
        fill.SendMessage("Start");
        fill.SendMessage("Update");
        Assert.Equal(0.4f, sprite.fillAmount);
    }

    /// <summary>
    /// Cost gets comma thousands separators: 999 stays 999, 1000 becomes 1,000, and 1234567 becomes
    /// 1,234,567, while the amount 1200 shows with none.
    /// </summary>
    [Theory]
    [InlineData(999, "999")]
    [InlineData(1000, "1,000")]
    [InlineData(1234567, "1,234,567")]
    public void GoldCoinPackShowsAmountAndCostWithCommas(int cost, string shown)
    {
        UIGoldCoinPack pack = Pack(cost);
        Assert.Equal("1200", pack.GCAmount.text);
        Assert.Equal(shown, pack.cost.text);
    }

    [Fact]
    public void BuyingAddsCoinsOnlyWhenPaid()
    {
        GameObject gameManager = new GameObject("GameManager");
        gameManager.AddComponent<GameManager>().shopManager = gameManager.AddComponent<ShopManager>();
        // Awake sets GameManager.instance, whose ShopManager the assertions read.
        gameManager.SendMessage("Awake");
        UIGoldCoinPack pack = Pack(5000);

        // Billing.paid is false from the constructor, so this purchase adds nothing; once paid,
        // one purchase adds the pack's 1200 coins.
        pack.BuyGoldCoin();
        Assert.Equal(0, gameManager.GetComponent<ShopManager>().goldCoins);

        Billing.paid = true;
        pack.BuyGoldCoin();
        Assert.Equal(1200, gameManager.GetComponent<ShopManager>().goldCoins);
    }
}
