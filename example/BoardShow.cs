// What `show` prints of the board while a level runs, read from the game's own objects (GameRunControler's court,
// pieces and counters, its GameManager). Read it so:
//   board: level 1, score 120/1000, steps left 33   the level (or "mode N" off the map), the score (/ the points to
//                                                   pass when the goal is points, else the goal's count), the steps or
//                                                   time left
//    0123456789                                     the columns
//   |....@@@...|                                    the court's 20 visible rows, top to bottom (its 8 rows above them
//   ...                                             are off the screen), each block where the screen shows it
//   piece: I  next: T S  hold: O                    the falling piece, the coming ones (first one first) and the held
//         .T. SS. OO                                ones (- an empty slot); the coming and held ones drawn small below
// Cells: . empty; a settled block by its colour: I cyan, O yellow, L orange, J blue, T purple, S green, Z red (the
// colours of those pieces), lowercase when it carries a rune; $ a skill block; % ice; # steel; * a block being cleared;
// @ the falling piece; + its drop preview in button mode; 1-4 the four drop spots of touch mode (button mode shows
// them too, as +, after a rotation).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class BoardShow
{
	const string Colours = "?IOLJTSZ%#";

	public static void Print(GameRunControler run)
	{
		Court court = Get<Court>(run, "mCourt");
		TileShow current = Get<TileShow>(run, "mCurrentTile");
		if (court == null || current == null || run.PaintParent == null) return;
		GameManager gm = run.gameManager;
		Console.WriteLine("  board: " + Header(run, gm));
		char[,] cells = new char[Court.COURT_WIDTH, Court.VISIBLE_HEIGHT];
		for (int x = 0; x < Court.COURT_WIDTH; x++)
			for (int y = 0; y < Court.VISIBLE_HEIGHT; y++) cells[x, y] = '.';
		HashSet<BlockTile> settled = new HashSet<BlockTile>();
		foreach (CourtTile t in court.getMatrix())
			if (t.mCourt > 0 && t.mBlock != null) settled.Add(t.mBlock);
		// previews first, then the court, then the falling piece over both
		IEnumerable<BlockTile> blocks = run.PaintParent.GetComponentsInChildren<BlockTile>()
			.OrderBy(b => b.YuSheIndex > 0 ? 0 : current.CurBlock.Contains(b) ? 2 : 1);
		foreach (BlockTile b in blocks)
		{
			if (b.transform.parent != run.PaintParent) continue;
			int x = Mathf.RoundToInt(b.transform.localPosition.x / Court.BLOCK_WIDTH);
			int y = Mathf.RoundToInt(-b.transform.localPosition.y / Court.BLOCK_HEIGHT) - Court.ABOVE_VISIBLE_TOP;
			if (x < 0 || x >= Court.COURT_WIDTH || y < 0 || y >= Court.VISIBLE_HEIGHT) continue;
			if (b.YuSheIndex > 0) cells[x, y] = GlobalGameDate.Game_Operation == 0 ? (char)('0' + b.YuSheIndex) : '+';
			else if (current.CurBlock.Contains(b)) cells[x, y] = '@';
			else if (!settled.Contains(b) && b.AnimName == "Romove") cells[x, y] = '*';
			else cells[x, y] = Cell(b);
		}
		Console.WriteLine("   0123456789");
		for (int y = 0; y < Court.VISIBLE_HEIGHT; y++)
		{
			char[] row = new char[Court.COURT_WIDTH];
			for (int x = 0; x < Court.COURT_WIDTH; x++) row[x] = cells[x, y];
			Console.WriteLine("  |" + new string(row) + "|");
		}
		List<TileShow> next = new[] { "mNextTile3", "mNextTile2", "mNextTile1" }.Select(n => Get<TileShow>(run, n)).Where(OnScreen).ToList();
		int holdNum = Math.Min(Get<int>(run, "HoldNum"), run.HoldParent.Length);
		List<TileShow> hold = Enumerable.Range(1, holdNum).Select(i => Get<TileShow>(run, "mHoldTile" + i)).ToList();
		Console.WriteLine("  piece: " + (OnScreen(current) ? Name(current) : "-") + "  next: " + string.Join(" ", next.Select(Name)) + "  hold: " + string.Join(" ", hold.Select(t => t == null ? "-" : Name(t))));
		List<string[]> small = next.Concat(hold.Where(t => t != null)).Select(Small).ToList();
		for (int line = 0; line < small.Select(s => s.Length).DefaultIfEmpty(0).Max(); line++)
			Console.WriteLine("        " + string.Join(" ", small.Select(s => line < s.Length ? s[line] : new string(' ', s[0].Length))));
	}

	static string Header(GameRunControler run, GameManager gm)
	{
		string s = GlobalGameDate.GameMode == 0 ? "level " + GlobalGameDate.GameLevel : "mode " + GlobalGameDate.GameMode;
		s += ", score " + (int)gm.mGameScore;
		if (gm.PassLevelType == 1) s += "/" + gm.PassLevelParameter;
		else if (gm.PassLevelType == 2) s += ", time left " + Clock((int)Mathf.Max(0f, gm.PassLevelParameter - (float)gm.mGameTime));
		else
		{
			NumberShow goal = Get<NumberShow>(run, "Mubiao_Obj");
			NumberShow[] runes = Get<NumberShow[]>(run, "FuwenObj");
			if (goal != null) s += ", goal " + goal.HpNumber;
			else if (runes != null && runes.Any(r => r != null)) s += ", runes left " + string.Join("/", runes.Select(r => r == null ? 0 : r.HpNumber));
		}
		NumberShow count = Get<NumberShow>(run, "StartTime");
		if (count != null && gm.GameOverType == 2) s += ", steps left " + count.HpNumber;
		else if (count != null && gm.GameOverType == 1) s += ", time left " + Clock(count.HpNumber / 100 * 60 + count.HpNumber % 100);
		return s;
	}

	static string Clock(int seconds)
	{
		return seconds / 60 + ":" + (seconds % 60).ToString("00");
	}

	static char Cell(BlockTile b)
	{
		if (b.mColor == BlockTile.COLOR_ICE || b.mColor == BlockTile.COLOR_STEEL) return Colours[b.mColor];
		if (b.mType > 0) return '$';
		char c = b.mColor > 0 && b.mColor < Colours.Length ? Colours[b.mColor] : '?';
		return b.Fuwen > 0 ? char.ToLower(c) : c;
	}

	static bool OnScreen(TileShow t)
	{
		return t != null && t.CurBlock[0] != null && t.CurBlock[0].gameObject.activeInHierarchy;
	}

	// The piece's kind letter (I O L J T S Z; the flicker and goods kinds have the same shapes).
	static string Name(TileShow t)
	{
		return "IOLJTSZ"[(t.getShape() / 4) % TileStore.BASE_KIND].ToString();
	}

	// The piece in its shown rotation, one string a line, cells in its colour letter.
	static string[] Small(TileShow t)
	{
		int shape = t.getShape();
		int[] xs = Enumerable.Range(0, 4).Select(i => TileStore.TileX[shape, i]).ToArray();
		int[] ys = Enumerable.Range(0, 4).Select(i => TileStore.TileY[shape, i]).ToArray();
		char c = t.mColor > 0 && t.mColor < 8 ? Colours[t.mColor] : '@';
		string[] lines = new string[ys.Max() - ys.Min() + 1];
		for (int y = ys.Min(); y <= ys.Max(); y++)
		{
			char[] row = new char[xs.Max() - xs.Min() + 1];
			for (int x = xs.Min(); x <= xs.Max(); x++)
				row[x - xs.Min()] = Enumerable.Range(0, 4).Any(i => xs[i] == x && ys[i] == y) ? c : '.';
			lines[y - ys.Min()] = new string(row);
		}
		return lines;
	}

	static T Get<T>(object o, string field)
	{
		FieldInfo f = o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		return f != null && f.GetValue(o) is T v ? v : default(T);
	}
}
