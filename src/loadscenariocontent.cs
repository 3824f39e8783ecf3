using System.Collections.Generic;

/// <summary>
/// Loads the scenario text file once, on first access, and caches the parsed list.
/// </summary>
public class LoadScenarioContent {

    private List<ScenarioContentInfo> sciList;

    public List<ScenarioContentInfo> SciList()
    {
        if (sciList == null)
        {
            LoadDialog();
        }
        return sciList;
    }

    private void LoadDialog()
    {
        List<ScenarioContentInfo> tempSSCList = new List<ScenarioContentInfo>();

        var res = MyTools.loadTxt("Scenario");

        string ch = "----------------------------------------------";
        // Blocks are split on the whole dashed line, so a single '-' in the text stays. Empty pieces
        // are dropped.
        string[] content_explain = res.Split(new string[] { ch }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int ii = 0; ii < content_explain.Length; ++ii)
        {
            ScenarioContentInfo info = new ScenarioContentInfo();
            int index = -1;
            string[] perScenarioContent = content_explain[ii].Split('\n');
            for (int j = 0; j < perScenarioContent.Length; j++)
            {
                // Rows are tab-separated: 2 fields are "id, explain"; 3 fields start a speaker
                // "name, portrait, audio". Any other row is a line of text for the latest speaker.
                string[] str = perScenarioContent[j].TrimEnd('\r').Split('\t');
                if (str.Length == 2)
                {
                    info.id = int.Parse(str[0]);
                    info.explain = str[1];
                    continue;
                }
                if (str.Length == 3)
                {
                    index++;
                    EveryContentInfo c_info = new EveryContentInfo();
                    c_info.name = str[0];
                    c_info.headPortrait = str[1];
                    c_info.audioClip = str[2];
                    info.contentList.Add(c_info);
                    continue;
                }
                // Text that comes before the first speaker row is skipped, since index is still
                // -1. Lines are split on '\n' only, so each row's trailing '\r' is cut above.
                if (index < info.contentList.Count && index >= 0 && !string.IsNullOrEmpty(str[0]))
                {
                    info.contentList[index].contentTextList.Add(str[0].Trim());
                }
            }
            tempSSCList.Add(info);
        }
        sciList = tempSSCList;
    }
}
