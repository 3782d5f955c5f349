/*
 * Loads chat lines from the asset at Table/Chat into a dictionary keyed by ID, each holding a type
 * number and its text. GetChatinfo returns the entry, or null when the ID is absent or nothing has
 * been loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatInfo
{
	public int id;
    public int type;
    public string chat;

    public ChatInfo(int id, int type, string chat)
	{
		this.id = id;
        this.type = type;
        this.chat = chat;
    }
}

public class ChatDataManager
{
	public Dictionary<int, ChatInfo> ChatInfos = new Dictionary<int, ChatInfo>();
	public ChatDataManager()
	{
	}

	public void LoadDataFile()
    {
        ChatInfos.Clear();

        Chatting DataList;
        // If the asset cannot be loaded, ChatInfos stays empty after the Clear above.
        DataList = Resources.Load<Chatting>("Table/Chat");
        if (null != DataList)
        {
            int i;
            for (i = 0; i < DataList.dataArray.Length; i++)
            {
                // Duplicate IDs keep the first row only.
                if (!ChatInfos.ContainsKey(DataList.dataArray[i].ID))
                {
                    ChatInfos.Add(DataList.dataArray[i].ID, new ChatInfo(DataList.dataArray[i].ID, DataList.dataArray[i].Type, DataList.dataArray[i].ChatingString));
                }
            }
        }

    }

    public ChatInfo GetChatinfo(int id)
    {
        if (ChatInfos.ContainsKey(id)) return ChatInfos[id];
        return null;
    }


}
