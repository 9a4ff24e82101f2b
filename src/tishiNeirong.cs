/*
 * Turns the body measurements shown in a set of labels into size advice when the object is
 * clicked. OnEnable looks up five result labels. OnClick copies eight measurements into display
 * labels with a "cm" suffix, parses five of them, then picks a top size from height and bust, a
 * trouser size from waist and height, and a body type from two differences. Each chosen size calls
 * one of the small helpers at the end, which fill the garment measurement labels with fixed values
 * for that size.
 */
using UnityEngine;

public class tishiNeirong : MonoBehaviour {

	public UILabel xiongwei;  //胸围值 
	public UILabel yaowei;

	public UILabel shengao;
	public UILabel tuichang;
	public UILabel Tunwei;
	public UILabel bichang;

	public UILabel datui;
	public UILabel xiaotui;  

	public UILabel SGLabel;
	public UILabel XWLabel;
	public UILabel YWLabel;
	public UILabel TWLabel;

	public UILabel TCLabel;
	public UILabel BCLabel;
	public UILabel DTLabel;
	public UILabel XTLabel;

	UISprite Lsprite;

	/// <summary>
	/// P1 is bust minus the height-based bust estimate XWGB, and P2 is bust minus waist; both are
	/// worked out again on every click.
	/// </summary>
	float P1;
	float P2;
	float XWGB;   //胸围估算
	float YWGB;   //腰围估算
	float TWGB;   //臀围估算

	/// <summary>
	/// Parsed values from the latest click; only OnClick reads them.
	/// </summary>
	float xiongfloat;
	float yaofloat;
	float shengaofloat;
	float Tunfloat;

	//上衣建议
	public UILabel SYJK;
	public UILabel SYXC;
	public UILabel SYXW;

	//裤子建议
	public UILabel KZYW;
	public UILabel KZKC;


	/// <summary>
	/// Looked up on every enable, so these labels must exist and be active under "tieshi" at that
	/// moment; GameObject.Find returns null otherwise and GetComponent then throws.
	/// </summary>
	void OnEnable()
	{
		kuMa 			= GameObject.Find("tieshi/qunku2").GetComponent<UILabel>();				//裤子尺码建议的尺码数值
		kuHao 			= GameObject.Find("tieshi/qunku1").GetComponent<UILabel>();				//裤子尺码建议的A
		shenCai 		= GameObject.Find("tieshi/leixing").GetComponent<UILabel>(); 			//身材类型				
		shangyiMa 		= GameObject.Find("tieshi/shangyi2").GetComponent<UILabel>(); 			//上衣尺码建议的数值
		shangyiHao 		= GameObject.Find("tieshi/shangyi1").GetComponent<UILabel>(); 			//上衣尺码建议的A
	}


	//变量
	UILabel kuMa;
	UILabel kuHao;
	UILabel shenCai;
	UILabel shangyiMa;
	UILabel shangyiHao;
	/// <summary>
	/// 点击跟踪
	/// </summary>
	void OnClick()
	{
		// The display copies are written before parsing, so they update even when a value below
		// fails to parse.
		SGLabel.text = shengao.text + "cm";
		XWLabel.text = xiongwei.text + "cm";
		YWLabel.text = yaowei.text + "cm";
		TWLabel.text = Tunwei.text + "cm";
		TCLabel.text = tuichang.text + "cm";
		BCLabel.text = bichang.text + "cm";
		DTLabel.text = datui.text + "cm";
		XTLabel.text = xiaotui.text + "cm";

//----------------------------------------------------------
		// float.Parse throws on empty or non-numeric text. An exception here stops the whole
		// click, so no sizes or body type get written.
		xiongfloat =  float.Parse(xiongwei.text);
		// Arm, thigh and calf values are only displayed and never parsed, so no size depends on
		// them.
		yaofloat =  float.Parse(yaowei.text);
		shengaofloat =  float.Parse(shengao.text);
		float tuifloat    =  float.Parse(tuichang.text);
		Tunfloat     =  float.Parse(Tunwei.text);
//---------------------------建议尺码的判断-------------------------
			XWGB  =  shengaofloat * 0.545f;
			P1    = xiongfloat - XWGB;       //差值估算                      是否在-5-5或是是否为0
			P2    = xiongfloat - yaofloat;	 //差值计算                      1617---88-68=20；1510----86-64=22
												// 14以上算苗条身材   0-13骨感身材   小于0富贵身材
			
			YWGB  = shengaofloat * 0.45f; //腰围计算

			TWGB = shengaofloat * 0.57f ; //臀围计算


		// Top size: height picks a band from 155 to 175 inclusive, then bust picks the size within
		// it. Heights outside 155..175 match no band and leave the top labels as they were. In the
		// example, 160 and 86 land in the second band's 86..88 branch, giving L and 165/86A.
		if (155f <= shengaofloat && shengaofloat < 160f)
		{

			// In this band, busts from 76 to 84 give the same S answer through two branches.
			if (76f <= xiongfloat && xiongfloat < 80f)
			{
				shangyiMa.text = "S";
				shangyiHao.text = "155/80A";
				S_SY();
			}
			else if (xiongfloat < 84 && xiongfloat >= 80f)
			{
				shangyiMa.text = "S";
				shangyiHao.text = "155/80A";
				S_SY();
			}

			else if (xiongfloat < 76)
			{
				shangyiMa.text = "XS";
				shangyiHao.text = "150/76A";
				XS_SY();
			}


			else if (xiongfloat >= 84 && xiongfloat < 86)
			{
				shangyiMa.text = "M";
				shangyiHao.text = "160/84A";
				M_SY();
			}
			else if (xiongfloat >= 86 && xiongfloat < 88)
			{
				shangyiMa.text = "M";
				shangyiHao.text = "160/86A";
				M_SY();
			}

			else if (xiongfloat >= 88 && xiongfloat < 92)
			{
				shangyiMa.text = "L";
				shangyiHao.text = "165/88A";
				L_SY();
			}

			else if (xiongfloat >= 92 && xiongfloat < 96)
			{
				shangyiMa.text = "XL";
				shangyiHao.text = "170/92A";
				XL_SY();
			}
			else if (xiongfloat >= 96)
			{
				shangyiMa.text = "XXL";
				shangyiHao.text = "175/96A";
				XXL_SY();
			}

		}
		else if (160f <= shengaofloat && shengaofloat < 165f)
		{
			if (80f <= xiongfloat && xiongfloat < 84f)
			{
				shangyiMa.text = "M";
				shangyiHao.text = "160/84A";
				M_SY();
			}
			else if (84 <= xiongfloat && xiongfloat < 86)
			{
				shangyiMa.text = "M";
				shangyiHao.text = "160/86A";
				M_SY();
			}
			else if (xiongfloat < 80)
			{
				shangyiMa.text = "S";
				shangyiHao.text = "155/80A";
				S_SY();
			}
			else if (xiongfloat >= 86 && xiongfloat < 88)
			{
				shangyiMa.text = "L";
				shangyiHao.text = "165/86A";
				L_SY();
			}
			else if (xiongfloat >= 88 && xiongfloat < 92)
			{
				shangyiMa.text = "L";
				shangyiHao.text = "165/88A";
				L_SY();
			}
			else if (xiongfloat >= 92 && xiongfloat < 96)
			{
				shangyiMa.text = "XL";
				shangyiHao.text = "170/92A";
				XL_SY();
			}
			else if (xiongfloat >= 96)
			{
				shangyiMa.text = "XXL";
				shangyiHao.text = "175/96A";
				XXL_SY();
			}

		}
		else if (165f <= shengaofloat && shengaofloat < 170)
		{

			if (84 <= xiongfloat && xiongfloat < 86)
			{
				shangyiMa.text = "L";
				shangyiHao.text = "165/86A";
				L_SY();
			}
			else if (86 <= xiongfloat && xiongfloat < 88)
			{
				shangyiMa.text = "L";
				shangyiHao.text = "165/88A";
				L_SY();
			}
			else if (xiongfloat < 84)
			{
				// In this band every bust under 84 maps to M, 160/86A.
				shangyiMa.text = "M";
				shangyiHao.text = "160/86A";
				M_SY();
			}
			else if (xiongfloat >= 88 && xiongfloat < 92)
			{
				shangyiMa.text = "XL";
				shangyiHao.text = "170/88A";
				XL_SY();
			}
			else if (xiongfloat >= 92 && xiongfloat < 96)
			{
				shangyiMa.text = "XL";
				shangyiHao.text = "170/92A";
				XL_SY();
			}
			else if (xiongfloat >= 96)
			{
				shangyiMa.text = "XXL";
				shangyiHao.text = "175/96A";
				XXL_SY();
			}

		}
		else if (170f <= shengaofloat && shengaofloat <= 175f)
		{
			if (86 <= xiongfloat && xiongfloat < 88)
			{
				shangyiMa.text = "XL";
				shangyiHao.text = "170/88A";
				XL_SY();
			}
			else if (88 <= xiongfloat && xiongfloat < 96)
			{
				// In this band the whole 88..96 range maps to XL, 170/92A.
				shangyiMa.text = "XL";
				shangyiHao.text = "170/92A";
				XL_SY();
			}
			else if (xiongfloat < 86)
			{
				shangyiMa.text = "L";
				shangyiHao.text = "165/86A";
				L_SY();
			}
			else if (xiongfloat >= 96)
			{
				shangyiMa.text = "XXL";
				shangyiHao.text = "175/96A";
				XXL_SY();
			}

		}

		//-------------------------裤子
		if (60 < yaofloat && yaofloat < 64 )
		{
			// Trousers: the waist picks the row and, for waists under 68, height picks the column;
			// from 68 up, height is ignored. A waist under 60, or a waist of 60..68 with a height
			// outside 155..175, changes nothing. In the example a waist of 68 gives L, 165/72A.
			if (155 <= shengaofloat && shengaofloat < 165)
			{
				kuMa.text = "S";
				kuHao.text = "155/64A";
				S_KZ();
			}
			else if (165 <= shengaofloat && shengaofloat <= 175)
			{
				kuMa.text = "M";
				kuHao.text = "160/68A";
				M_KZ();
			}
		}
		else if (yaofloat == 60)
		{
			// Reached only for a waist of exactly 60, because the branch above excludes both ends.
			if (155 <= shengaofloat && shengaofloat < 165)
			{
				kuMa.text = "XS";
				kuHao.text = "150";
				XS_KZ();
			}
			else if (165 <= shengaofloat && shengaofloat <= 175)
			{
				kuMa.text = "M";
				kuHao.text = "160/68A";
				M_KZ();
			}
		}
		else if(64 <= yaofloat && yaofloat < 68)
		{
			if (155 <= shengaofloat && shengaofloat < 170)
			{
				kuMa.text = "M";
				kuHao.text = "160/68A";
				M_KZ();
			}
			else if (170 <= shengaofloat && shengaofloat <= 175)
			{
				kuMa.text = "L";
				kuHao.text = "165/72A";
				L_KZ();
			}
		}
		else if(68 <= yaofloat && yaofloat < 72)
		{
			kuMa.text = "L";
			kuHao.text = "165/72A";
			L_KZ();
		}
		else if(72 <= yaofloat && yaofloat < 76)
		{
			kuMa.text = "XL";
			kuHao.text = "170/76A";
			XL_KZ();
		}
		else if (76 <= yaofloat)
		{
			kuMa.text ="XXL";
			kuHao.text = "175/80A";
			XXL_KZ();
		}

//		身材胖瘦类型
		if(P1 < -5 )
		{
			if(P2 >= 14)
			{
				shenCai.text = "苗条身材";
			}
			else if(P2 >= 0 && P2 < 14)
			{
				shenCai.text = "骨感身材";
			}
			else if(P2 < 0)
			{
				shenCai.text = "富贵身材";
			}
		}

		// Together with the P1 < -5 and P1 > 5 blocks, this range leaves no finite P1 uncovered,
		// and each block's P2 tests cover every finite P2, so a body type is written once parsing
		// succeeds. In the example, P1 -1.2 and P2 18 give 完美身材.
		if(-5 <= P1 && P1 <= 5)
		{
			if(P2 >= 14)
			{
				shenCai.text = "完美身材";
			}
			else if(P2 >= 0 && P2 < 14)
			{
				shenCai.text = "标准身材";
			}
			else if(P2 < 0)
			{
				shenCai.text = "富贵身材";
			}
		}

		// Above 5, a P2 under 14 gives 富贵身材 whatever its sign.
		if(P1 > 5)
		{
			if(P2 >= 14)
			{
				shenCai.text = "风韵身材";
			}
			else if(P2 >= 0 && P2 < 14)
			{
				shenCai.text = "富贵身材";
			}
			else if(P2 < 0)
			{
				shenCai.text = "富贵身材";
			}
		}



	}

//给上衣尺码建议赋值脚本
	void XS_SY()
	{
		// Each _SY helper overwrites all three top labels SYJK, SYXC and SYXW with fixed values
		// for one size.
		SYJK.text = "35.7cm";
		SYXC.text = "56.5cm";
		SYXW.text = "84cm";
	}


//给裤子赋值
	void XS_KZ()
	{
		// The trouser helpers write only KZYW and KZKC; XS_KZ is reached only for a waist of
		// exactly 60 with a height of 155..165.
		KZYW.text = "64cm";
		KZKC.text = "93cm";
	}

	void S_SY()
	{
		SYJK.text = "36.5cm";
		SYXC.text = "57.5cm";		
		SYXW.text = "87cm";
	}
	void S_KZ()
	{
		KZYW.text = "68cm";
		KZKC.text = "94cm";
	}

	/// <summary>
	/// Values rise with size; for example the third top label goes 84, 87, 91, 95, 100 and 105 cm
	/// from XS to XXL.
	/// </summary>
	void M_SY()
	{
		SYJK.text = "37.5cm";
		SYXC.text = "58.5cm";
		SYXW.text = "91cm";
	}

	void M_KZ()
	{

		KZYW.text = "72cm";
		KZKC.text = "95cm";
	}
	void L_SY()
	{
		SYJK.text = "38.5cm";
		SYXC.text = "59.5cm";	
		SYXW.text = "95cm";
	}

	void L_KZ()
	{

		KZYW.text = "76cm";
		KZKC.text = "96cm";
	}
	void XL_SY()
	{
		SYJK.text = "39.7cm";
		SYXC.text = "60cm";
		SYXW.text = "100cm";
	}

	void XL_KZ()
	{

		KZYW.text = "80cm";
		KZKC.text = "97cm";
	}
	void XXL_SY()
	{
		SYJK.text = "40.9cm";
		SYXC.text = "60.5cm";
		SYXW.text = "105cm";
	}

	void XXL_KZ()
	{

		// XXL_KZ is the answer for any waist of 76 or more, whatever the height.
		KZYW.text = "84cm";
		KZKC.text = "98cm";
	}

}
