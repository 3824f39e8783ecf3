using System.Collections.Generic;

/// <summary>
/// One mail from the server. fujian lists the attachments as "type,amount" pairs joined by ';'.
/// </summary>
public class MailData {

	public int id;
	public int type;
	public bool lingqu;
	public string title;
	public string fromName;
	public string context;
	public double createDate;
	public string fujian = "";

	public List<int[]> getFujian()
	{
		List<int[]> list = new List<int[]>();
		foreach (string item in fujian.Split(';')) {
			string[] kv = item.Split(',');
			if (kv.Length == 2) {
				list.Add(new int[] { int.Parse(kv[0]), int.Parse(kv[1]) });
			}
		}
		return list;
	}
}
