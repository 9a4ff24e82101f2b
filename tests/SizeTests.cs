/*
 * Checks the size-advice feature in two ways: by driving the running scene through the Run helper,
 * and by calling UserClothsInfo's static methods directly. Scene tests call Run.Start first, then
 * send commands or set the entry labels through Advise, and read the result labels back. Advise
 * writes height, chest and waist into the entry labels, then clicks tishi, so the advice is worked
 * out from whatever those labels hold. Each scene test also checks that the printed command output
 * has no ERROR.
 */
using UnityEngine;
using Xunit;

public class SizeTests
{
	// Sets the entry labels and clicks the size-suggestion button.
	static void Advise(string height, string chest, string waist)
	{
		Run.Find("shengao/countLabel").GetComponent<UILabel>().text = height;
		Run.Find("xiongwei/countLabel").GetComponent<UILabel>().text = chest;
		Run.Find("yaowei/countLabel").GetComponent<UILabel>().text = waist;
		// The click has to come after all three label writes, because the advice reads them when
		// the click happens.
		Run.Commands("click tishi");
	}

	[Fact]
	public void TheSizePanelShowsTheMeasurementsAndAdvice()
	{
		Run.Start("wait 1");
		// Two quoted values in the body file are swapped before it is sent, and the test expects
		// 158cm on body/shengao as a result.
		string body = Run.File("body").Replace("\"女\"", "\"男\"").Replace("\"165\"", "\"158\"");
		string printed = Run.Commands("send 3DRoom androidComeBodyInfo " + body);
		Assert.Equal("158cm", Run.Label("body/shengao"));
		Assert.Equal("92cm", Run.Label("body/tunwei"));
		Assert.Equal("S", Run.Label("tieshi/qunku2"));
		Assert.Equal("160/84A", Run.Label("tieshi/qunku1"));
		Assert.Equal("S", Run.Label("tieshi/shangyi2"));
		Assert.Equal("苗条身材", Run.Label("tieshi/leixing"));
		Assert.Equal("36.5cm", Run.Label("cloth/jiankuan"));
		Assert.Equal("57.5cm", Run.Label("cloth/xiuchang"));
		Assert.Equal("87cm", Run.Label("cloth/xiongwei"));
		Assert.Equal("68cm", Run.Label("cloth/yaowei"));
		Assert.Equal("94cm", Run.Label("cloth/kuchang"));
		Assert.DoesNotContain("ERROR", printed);
	}

	[Fact]
	public void TheSuggestionButtonAdvisesFromTheEntryLabels()
	{
		Run.Start("wait 1");
		// No Advise call comes first, so the advice uses the entry labels as the scene starts,
		// which gives 160cm for height.
		string printed = Run.Commands("click tishi");
		Assert.Equal("160cm", Run.Label("body/shengao"));
		Assert.Equal("L", Run.Label("tieshi/shangyi2"));
		Assert.Equal("165/86A", Run.Label("tieshi/shangyi1"));
		Assert.Equal("L", Run.Label("tieshi/qunku2"));
		Assert.Equal("165/72A", Run.Label("tieshi/qunku1"));
		Assert.Equal("38.5cm", Run.Label("cloth/jiankuan"));
		Assert.Equal("95cm", Run.Label("cloth/xiongwei"));
		Assert.Equal("76cm", Run.Label("cloth/yaowei"));
		Assert.Equal("96cm", Run.Label("cloth/kuchang"));
		Assert.Equal("完美身材", Run.Label("tieshi/leixing"));
		Assert.DoesNotContain("ERROR", printed);
	}

	[Fact]
	public void CalSizeFindsTheSizeForHeightAndWeight()
	{
		Assert.Equal("34/75A", UserClothsInfo.calSize(86, 75, 15));
	}

	[Fact]
	public void CalSizeTakesTheFirstMatchingRowAndRelabelsForSomeTypes()
	{
		// 160 cm, 115: rows "44" (85-115) and "46" (115-135) both match; the first wins.
		Assert.Equal("44", UserClothsInfo.calSize(160, 115, 9));
		// Same height and weight as the line above, but the expected labels differ by type, so the
		// type argument picks the label for the matched row.
		Assert.Equal("XS", UserClothsInfo.calSize(160, 115, 7));
		Assert.Equal("37", UserClothsInfo.calSize(160, 115, 8));
		Assert.Equal("26", UserClothsInfo.calSize(160, 115, 10));
		Assert.Equal("M", UserClothsInfo.calSize(171, 95, 3));
		Assert.Equal("25/26", UserClothsInfo.calSize(150, 95, 6));
		// A height that matches no row gives this message instead of a size.
		Assert.Equal("亲！你的身材实在是太棒了，已经超出了普通人的范畴！", UserClothsInfo.calSize(100, 50, 3));
	}

	[Fact]
	public void CalSizeByHeightNamesTheSizeAndLeixingItsMeasurements()
	{
		// 164.9 is S and 165 is M, so 165 is the first height counted as M.
		Assert.Equal("S", UserClothsInfo.calSize(164.9, 50));
		Assert.Equal("M", UserClothsInfo.calSize(165, 50));
		Assert.Equal("L", UserClothsInfo.calSize(172, 50));
		Assert.Equal("XL", UserClothsInfo.calSize(180, 50));
		Assert.Equal("", UserClothsInfo.calSize(222, 50));
		Assert.Equal("180/100A", UserClothsInfo.clothSizeDic()["XXL"]);
		// Leixing is expected to fill the static measurement fields too, so the field checks that
		// follow depend on the order of these calls.
		Assert.Equal("标准身材", UserClothsInfo.Leixing("XL"));
		Assert.Equal("39.7cm", UserClothsInfo.jiankuan);
		Assert.Equal("80cm", UserClothsInfo.yaowei);
		Assert.Equal("苗条身材", UserClothsInfo.Leixing("S"));
		Assert.Equal("57.5cm", UserClothsInfo.xiuchang);
		// An unknown size gives an empty type, and the next lines expect the fields to still hold
		// the S values.
		Assert.Equal("", UserClothsInfo.Leixing("XXXL"));
		Assert.Equal("87cm", UserClothsInfo.xiongwei);
		Assert.Equal("94cm", UserClothsInfo.kuchang);
	}

	[Fact]
	public void TheSuggestionFollowsTheHeightAndChestBands()
	{
		Run.Start("wait 1");
		// height, chest, waist; top size and code, trouser size and code ("" keeps the last)
		string[][] cases = {
			new[] { "157", "78", "62", "S", "155/80A", "S", "155/64A" },
			new[] { "157", "74", "60", "XS", "150/76A", "XS", "150" },
			new[] { "162", "82", "66", "M", "160/84A", "M", "160/68A" },
			new[] { "162", "97", "74", "XXL", "175/96A", "XL", "170/76A" },
			new[] { "167", "83", "60", "M", "160/86A", "M", "160/68A" },
			new[] { "175", "90", "66", "XL", "170/92A", "L", "165/72A" },
			new[] { "176", "86", "80", "", "", "XXL", "175/80A" },
			new[] { "154", "86", "62", "", "", "", "" },
		};
		// Only indices 3 to 6 are used, for the expected values carried from earlier rows; for
		// example, the 176 row expects the top labels to keep XL and 170/92A.
		string[] last = new string[7];
		foreach (string[] c in cases)
		{
			Advise(c[0], c[1], c[2]);
			for (int i = 3; i < 7; i++)
				last[i] = c[i] == "" ? last[i] : c[i];
			// The joined row is the failure message, so a failing assert shows which case broke.
			string at = string.Join(" ", c);
			Assert.True(last[3] == Run.Label("tieshi/shangyi2"), at);
			Assert.True(last[4] == Run.Label("tieshi/shangyi1"), at);
			Assert.True(last[5] == Run.Label("tieshi/qunku2"), at);
			Assert.True(last[6] == Run.Label("tieshi/qunku1"), at);
		}
	}

	[Fact]
	public void TheBodyTypeFollowsChestAgainstHeightAndWaist()
	{
		Run.Start("wait 1");
		// At 160 cm the chest estimate is 87.2: chest 80 is below it by more than 5, 86 near it,
		// 95 above it by more than 5; chest minus waist 14 and over, 0 to 13, or below 0.
		string[][] cases = {
			new[] { "80", "60", "苗条身材" }, new[] { "80", "70", "骨感身材" }, new[] { "80", "85", "富贵身材" },
			new[] { "86", "80", "标准身材" }, new[] { "86", "90", "富贵身材" }, new[] { "86", "70", "完美身材" },
			new[] { "95", "85", "富贵身材" }, new[] { "95", "70", "风韵身材" },
		};
		foreach (string[] c in cases)
		{
			// Height stays at 160, so only chest and waist change which body type is shown.
			Advise("160", c[0], c[1]);
			Assert.True(c[2] == Run.Label("tieshi/leixing"), string.Join(" ", c));
		}
	}
}
