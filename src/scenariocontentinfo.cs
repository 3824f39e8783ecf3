/*
 * Data for one parsed scenario block: its id, its description, and its speaker entries. Each entry
 * holds a name, a portrait name, an audio clip name and that speaker's lines in order.
 */
using System.Collections.Generic;

public class ScenarioContentInfo
{
    public int id;
    public string explain;
    /// <summary>
    /// The lists start empty, so the loader can add to them directly.
    /// </summary>
    public List<EveryContentInfo> contentList = new List<EveryContentInfo>();
}

public class EveryContentInfo
{
    public string name;
    public string headPortrait;
    public string audioClip;
    public List<string> contentTextList = new List<string>();
}
