/*
 * Reads level text assets and writes level data out as JSON files. The context-menu action loads
 * every TextAsset under the LevelData resources folder and parses each with SimpleJSON. It then
 * prints each element of the entries in the fourth top-level child. The nested classes describe a
 * level in two shapes: RootObject wraps the letters, board words and hidden words in container
 * objects, while Fixture holds the same parts as plain lists. ToJsonByAssSaver serializes a
 * Fixture with JsonUtility into a text file named by its level number.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using SimpleJSON;
using System.Linq;
using UnityEngine.SceneManagement;

public class AssSaver : MonoBehaviour
{
    public class Horoof
    {
        public List<int> Items;
    }
    /// <summary>
    /// Marked Serializable so JsonUtility writes tiles nested inside the lists of NewBoardWords.
    /// </summary>
    [System.Serializable]
    public class Tile
    {
        public int x;
        public int y;
        public bool block;
        public bool horizontalActive;
        public bool verticalActive;
        public bool hasCoin;
        public int harf;
        public string text;
        public bool isOn;
    }
    public class Item
    {
        public Tile[] tiles;
        public string word;
        public bool isOn;
    }
    public class BoardWords
    {
        public List<Item> Items;
    }
    /// <summary>
    /// Marked Serializable so JsonUtility includes these entries inside a Fixture's boardWords
    /// list.
    /// </summary>
    [System.Serializable]
    public class NewBoardWords
    {
        public List<Tile> tiles;
        public string word;
        public bool isOn;
    }
    public class HidenWords
    {
        public List<string> Items;
    }

    public class RootObject
    {
        public string levelNumber;
        public string boardSize;
        public Horoof Horoof;
        public BoardWords boardWords;
        public HidenWords hidenWords;
    }
    /// <summary>
    /// Flat counterpart of RootObject: each container becomes a plain list, so JsonUtility writes
    /// it as a JSON array.
    /// </summary>
    public class Fixture
    {
        public string levelNumber;
        public string boardSize;
        public List<int> Horoof;
        public List<NewBoardWords> boardWords;
        public List<string> hidenWords;
        public Fixture(string levelNumber, string boardSize, List<int> Horoof, List<NewBoardWords> boardWords, List<string> hidenWords)
        {
            this.levelNumber = levelNumber;
            this.Horoof = Horoof;
            this.boardSize = boardSize;
            this.boardWords = boardWords;
            this.hidenWords = hidenWords;
        }
    }

    [ContextMenu("Do Save Our Asses From Lorbetia plz!")]
    public void DoSaveOurAssesFromLorbetia()
    {
        TextAsset[] assets = Resources.LoadAll<TextAsset>("LevelData");

        for (int assetIndex = 0; assetIndex < assets.Length; assetIndex++)
        {
            JSONNode queryNode = JSON.Parse(assets[assetIndex].text);

            // Children are taken by position, so index 3 depends on the key order in each file's
            // top-level object.
            List<JSONNode> nodes = queryNode.Children.ToList();

            for (int i = 0; i < nodes.Count; i++)
            {
                //hidenWords
                if (i == 3)
                {
                    List<JSONNode> words = nodes[i].Children.ToList();

                    for (int j = 0; j < words.Count; j++)
                    {
                        // Each entry is re-parsed from its array text so its elements can be
                        // walked and printed one at a time.
                        JSONNode wordQuery = JSON.Parse(words[j].AsArray.ToString());

                        foreach (JSONNode wordNode in wordQuery.Children)
                        {
                            print(wordNode.ToString());
                        }
                    }
                }
            }
        }
    }
    public AssSaver FromJson(string json)
    {
        // A component can't be made from JSON, so this one is filled and given back.
        JsonUtility.FromJsonOverwrite(json, this);
        return this;
    }

    public void ToJsonByAssSaver(Fixture fixture)
    {
        // The path is relative to the working directory, and an existing file for the same level
        // number is replaced.
        File.WriteAllText("Assets/Resources/newlevels/" + fixture.levelNumber + ".txt", JsonUtility.ToJson(fixture));
    }
}
