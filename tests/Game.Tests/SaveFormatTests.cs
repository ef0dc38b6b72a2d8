/*
 * Checks MyFileStream's byte layout by writing and reading it back, and checks the order given by
 * MyFriends' two descending comparers.
 */
using System.Collections.Generic;
using Xunit;

public class SaveFormatTests
{
	[Fact]
	public void MyFileStreamWritesBigEndianAndReadsItBack()
	{
		MyFileStream w = new MyFileStream();
		w.WriteInt(0x01020304);
		w.WriteString("玩家");
		w.WriteIntArray(new int[] { 7, -1 });
		byte[] bytes = w.GetBytes();
		// The int is big-endian (01 02 03 04). The string's length follows as two big-endian
		// bytes, 0 and 6, the UTF-8 byte count of two CJK characters.
		Assert.Equal(new byte[] { 1, 2, 3, 4, 0, 6 }, bytes[..6]);
		MyFileStream r = new MyFileStream(bytes);
		Assert.Equal(0x01020304, r.ReadInt());
		Assert.Equal("玩家", r.ReadString());
		// The caller's array sets how many ints are read.
		Assert.Equal(new int[] { 7, -1 }, r.ReadIntArray(new int[2]));
	}

	[Fact]
	public void FriendsSortHighestFirst()
	{
		List<MyFriends> list = new List<MyFriends>();
		for (int i = 0; i < 3; i++)
		{
			MyFriends f = new MyFriends(i.ToString(), "p" + i, 1, 1, 1, "");
			f.PlayerMaxStar = new int[] { 5, 30, 12 }[i];
			f.PlayerScoreFlash = new int[] { 100, 50, 900 }[i];
			list.Add(f);
		}
		list.Sort(MyFriends.CompareByStarDesOrder);
		// Stars 30, 12 and 5 order the IDs as 1, 2, 0.
		Assert.Equal(new[] { "1", "2", "0" }, list.ConvertAll(f => f.PlayerID).ToArray());
		list.Sort(MyFriends.CompareByFlashDesOrder);
		// Flash scores 900, 100 and 50 order them as 2, 0, 1.
		Assert.Equal(new[] { "2", "0", "1" }, list.ConvertAll(f => f.PlayerID).ToArray());
	}
}
