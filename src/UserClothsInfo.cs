/*
 * Maps body height and weight to garment size labels and body measurements, all through static
 * members. The main calSize picks a table by the garment kind ci and scans its rows of five
 * strings for the first one whose weight and height ranges contain the inputs. For some kinds it
 * then translates that label into another size system. The two-argument calSize sizes by height
 * alone, Leixing fills the static measurement strings for a size and returns a body-type label,
 * and clothSizeDic rebuilds the static size-to-code map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UserClothsInfo : MonoBehaviour {

	//	计算平板服装号型
	//	height:高
	//	weight:体重
	//	ci:服装类型
	public static string calSize(double height, double weight, int ci)
	{
		string clothSize = string.Empty;
		string[] sizeArray = null;  							//数组用于加载比对数据
		// ci 3 to 6 use the letter table; any other ci up to 10, including values below 3, uses
		// the numeric table; 11 to 14 and 15 each have their own.
		if(ci >= 3 && ci <= 6)
		{
			// Each row is a label, the lowest weight, the highest weight, the lowest height and
			// the highest height.
			sizeArray = new string[]{"S","80","99", "145", "149", 
				"S", "90","99", "150", "169", 
				"S", "80","89", "160", "169",
				"M",  "80","99", "170", "172", 
				"M",  "90","99", "173", "175", 
				"M",  "100","109", "145", "149", 
				"M",  "100","109", "155", "179", 
				"L",  "110","119", "145", "149", 
				"L",  "110","119", "155", "179", 
				"L",  "120","129", "155", "159",
				"L",  "120","129", "170", "179", 
				"XS", "80","89", "150", "159", 
				"XL", "110","119", "150", "154", 
				"XL", "120","129", "145", "154",
				"XL", "120","129", "160", "169", 
				"XL", "130","139", "160", "179", 
				"XL", "140","149", "173", "179",
				"XXL", "130", "139", "150", "159",
				"XXL", "140", "149", "155", "172"};
		}
		else if(ci <= 10)
		{
			sizeArray = new string[]{"44","85","115","153", "163",
				"44","85","105","163","168",
				"44","85","95","168","173",
				"46","115","135","153","163",
				"46","135","145", "153", "158",
				"46", "105","125","163","168",
				"46",  "95", "115","168","173",
				"46",  "95", "105","173","178",
				"48",  "145","165","153", "158",
				"48",	 "135", "155","158","163",
				"48",	 "125", "145","163","168",
				"48",	 "115", "145","168","173",
				"48",	 "105", "125","173","178",
				"48",	 "105", "115", "178", "183",
				"50",	"165", "185","153","158",
				"50",	 "155", "175","158", "163",
				"50",	 "145", "165","163","168",
				"50",	 "145", "155","168","173",
				"50",	 "125", "155","173", "178",
				"50",	 "115", "135","178", "183",
				"50",	 "115", "125","183", "188",
				"52",	 "175", "195","158","163",
				"52", "165", "185","163","168",
				"52", "155", "175","168","173",
				"52", "155", "165","173", "183",
				"52",	 "135", "155","178", "183",
				"52",	 "125", "145","183", "188",
				"52",	 "125", "135", "188", "193",
				"54",	"185", "195","163", "173",
				"54",	 "175", "185","168", "178",
				"54",	 "165", "175","173", "188",
				"54",	 "145", "165","183", "188",
				"54",	 "135", "155","188", "193",
				"56",	 "195", "215","168","183",
				"56",	 "185", "195","173","193",
				"56",	 "175", "185","178","193",
				"56",	 "155", "175","188","193",
				"58",	 "195", "215",	"183", "193"};
		}
			else if(ci <= 14)
		{
			sizeArray = new string[]{"59"," 6"," 11"," 55"," 62","66","12","14", "55","62","66","8","16", "63","69","73","17","20", "63","69","73","12","20", "70","76","80","21","24","70","76","80","16","24", "77","83","90","23","28","77","83","90","20","30", "84","94","100","31","36","84","94","100","22","38", "95","104","110","39","44","95","104","110","26","42", "105","114","120","43","52","105","114","120","34","52", "115","124","130","53","60","115","124","130","40","60", "125","134","140","61","80","125","134","140","52","76", "135","144","150","77","90","135","144","150","70","84", "145","154","160","85","100","145","154","160","80","110", "155","164","165","111","130","155","164"};
		}
		else if(ci == 15)
		{
			sizeArray = new string[] {"32/70A", "68"," 72"," 80"," 82","32/70B"," 68"," 72", "83"," 84","32/70C"," 68"," 72"," 85"," 87","32/70D"," 68"," 72"," 88"," 88","34/75A", "73"," 77"," 85"," 87","34/75B"," 73"," 77"," 88"," 89","34/75C", "73"," 77"," 90"," 94","34/75D", "73","77","95","97","34/75E", "73","77","98","98","36/80A", "78","82","90","92","36/80B", "78","82","93","94","36/80C", "78","82","95","97","36/80D", "78","82","98","102","36/80E", "78","82","103","103","38/85A", "83","87","95","97","38/85B", "83","87","99","101","38/85C", "83","87","101","103","38/85D", "83","87","103","105","40/90B", "88","92","103","104","40/90C", "88","92","105","107","40/90D", "88","92","108","112","40/90E", "88","92","113","113"};
		}

		// Bounds are inclusive and the first matching row wins, so row order decides overlaps.
		// Example: ci 3, weight 95 and height 165 fail the first S row on height and match the
		// second, giving S. double.Parse accepts the leading spaces in some entries.
		for(int i = 0; i < sizeArray.Length / 5; i++)
		{
			if(weight >= double.Parse(sizeArray[5 * i + 1]) &&
			   weight <= double.Parse(sizeArray[5 * i + 2]) &&
			   height >= double.Parse(sizeArray[5 * i + 3]) &&
			   height <= double.Parse(sizeArray[5 * i + 4]))
			{
				clothSize = sizeArray[5 * i];
				break;
			}

			// This is reached only when the last row has also failed, so inputs outside every row
			// get a fixed message string instead of a size.
			if(i == sizeArray.Length / 5 - 1)
			{
				return "亲！你的身材实在是太棒了，已经超出了普通人的范畴！";
			}
		}

		// Only ci 6, 7, 8 and 10 are translated; other kinds return the table label, and a label
		// with no matching case is kept unchanged.
		if(ci == 6)
		{
			switch(clothSize)
			{
			case "XS":
				clothSize = "24/25";
				break;
			case "S":
				clothSize = "25/26";
				break;
			case "M":
				clothSize = "27/28";
				break;
			case "L":
				clothSize = "29/30";
				break;
			case "XL":
				clothSize = "31/32";
				break;
			case "XXL":
				clothSize = "33/34";
				break;
			}
		}

		if(ci == 7)
		{
			switch(clothSize)
			{
			case "44":
				clothSize = "XS";
				break;
			case "46":
				clothSize = "S";
				break;
			case "48":
				clothSize = "M";
				break;
			case "50":
				clothSize = "L";
				break;
			case "52":
				clothSize = "XL";
				break;
			case "54":
				clothSize = "XXL";
				break;
			case "56":
				clothSize = "XXXL";
				break;
			}
		}

		if(ci == 8)
		{
			switch(clothSize)
			{
			case "44":
				clothSize = "37";
				break;
			case "46":
				clothSize = "38";
				break;
			case "48":
				clothSize = "39";
				break;
			case "50":
				clothSize = "40";
				break;
			case "52":
				clothSize = "41";
				break;
			case "54":
				clothSize = "42";
				break;
			case "56":
				clothSize = "43";
				break;
			}
		}

		if(ci == 10)
		{
			switch(clothSize)
			{
			case "44":
				clothSize = "26";
				break;
			case "46":
				clothSize = "27/28/29";
				break;
			case "48":
				clothSize = "29/30/31";
				break;
			case "50":
				clothSize = "32/33";
				break;
			case "52":
				clothSize = "34/35";
				break;
			case "54":
				clothSize = "36/37";
				break;
			case "56":
				clothSize = "38/39/40";
				break;
			}
		}	
		return clothSize;
	}
	/// <summary>
	/// 逛街
	/// </summary>
	/// <returns><c>string</c>, size string .</returns>
	/// <param name="height">height</param>
	/// <param name="weight">weight</param>
	public static string calSize(double height, double weight)
	{
		string strTemp = string.Empty;
		// Weight is not read, and each lower bound is inclusive. Example: 170 gives M and 165
		// gives M; heights of 222 or more return an empty string.
		if(height < 165)
		{
			strTemp = "S";
		}
		else if(height >= 165 && height <172)
		{
			strTemp = "M";
		}
		else if (height >= 172 && height <180)
		{
			strTemp = "L";
		}
		else if( height >=180 && height <222)
		{
			strTemp = "XL";
		}
		return strTemp;
	}
	/// <summary>
	/// Filled by Leixing through the per-size helpers; an unknown size leaves the last values in
	/// place.
	/// </summary>
	public static string jiankuan;
	public static string xiuchang;
	public static string xiongwei;
	public static string yaowei;
	public static string kuchang;
	public static IDictionary<string, string> clothSize;
	/// <summary>
	/// 尺码对应中国情对于号型
	/// </summary>
	public static IDictionary<string, string> clothSizeDic()
	{
		// Each call builds a new dictionary and replaces the static field, so references taken
		// earlier keep the old map.
		clothSize = new Dictionary<string, string>();
		clothSize.Add("S", "160/84A");
		clothSize.Add("XXS", "150/76A");
		clothSize.Add ("XS", "155/80A");
		clothSize.Add ("M", "165/88A");
		clothSize.Add ("L", "170/92A");
		clothSize.Add ("XL", "175/96A");
		clothSize.Add ("XXL", "180/100A");
		return clothSize;
	}
	public static string Leixing(string chima)
	{
		string strType = string.Empty;
		// XXS uses the XS measurements; an unknown size returns an empty string and leaves the
		// static measurements unchanged.
		switch(chima)
		{
		case "S":
			strType = "苗条身材";
			S_SY();
			S_KZ();
			break;
		case "XXS":
			strType ="富贵身材";
			XS_SY();
			XS_KZ();
			break;
		case "XS":
			strType ="标准身材";
			XS_SY();
			XS_KZ();
			break;
		case "M":
			strType ="标准身材";
			M_SY();
			M_KZ();
			break;
		case "L":
			strType = "标准身材";
			L_SY();
			L_KZ();
			break;
		case "XL":
			strType = "标准身材";
			XL_SY();
			XL_KZ();
			break;
		case "XXL":
			strType ="标准身材";
			XXL_KZ();
			XXL_SY();
			break;
		default:
			break;
		}
		return strType;
	}
	/// <summary>
	/// SY helpers set jiankuan, xiuchang and xiongwei, and KZ helpers set yaowei and kuchang; every
	/// Leixing case calls one of each, so all five values change together.
	/// </summary>
	static void XS_SY()
	{
		jiankuan="35.7cm";
		xiuchang="56.5cm";
		xiongwei="84cm";
	}
	static void XS_KZ()
	{
		yaowei="64cm";
		kuchang="93cm";
	}
	static void S_SY()
	{
		jiankuan="36.5cm";
		xiuchang="57.5cm";
		xiongwei="87cm";
	}
	static void S_KZ()
	{
		yaowei="68cm";
		kuchang="94cm";
	}
	static void M_SY()
	{
		jiankuan="37.5cm";
		xiuchang="58.5cm";
		xiongwei="91cm";
	}
	static void M_KZ()
	{
		yaowei="72cm";
		kuchang="95cm";
	}
	static void L_SY()
	{
		jiankuan="38.5cm";
		xiuchang="59.5cm";
		xiongwei="95cm";
	}
	static void L_KZ()
	{
		yaowei="76cm";
		kuchang="96cm";
	}
	static void XL_SY()
	{
		jiankuan="39.7cm";
		xiuchang="60cm";
		xiongwei="100cm";
	}
	static void XL_KZ()
	{
		yaowei="80cm";
		kuchang="97cm";
	}
	static void XXL_SY()
	{
		jiankuan="40.9cm";
		xiuchang="60.5cm";
		xiongwei="105cm";
	}
	static void XXL_KZ()
	{
		yaowei="84cm";
		kuchang="98cm";
	}

}
