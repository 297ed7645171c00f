/*
 * Holds one formation parsed from a tab-separated master line (id, name, 22 comma-separated
 * integers read as 11 pairs, explanation, a rank value and flags) together with its found and new
 * state. Serialize also saves the formation_ pairs, so changed positions persist, and Deserialize
 * writes into the array Load allocated, so Load must run first. UpdateStamemRole reads the user's
 * selected formation and sets the role_ of up to the first 11 members from the second value of the
 * matching slot's pair.
 */
using UnityEngine;
using bririlin.unity.util;

using java.lang;
using java.io;
using java.util;

using main;
using game;

namespace data
{
public class FormationData : BaseData
{
	public const int FLAG_INIT = 1;
	public const int FLAG_EDIT = 2;

	public const int STATE_UNFINDED = 0;
	public const int STATE_FINDED   = 1;

	public static AppData apdat_;
	public static UserData udat_;
	//フォーメーションのデータ
	public string name_;
	public int[][] formation_;
	public string explain_;
	public int rankKickTarget_;

	public FormationData()
	{
		apdat_ = AppData.GetInstance();
		udat_   = UserData.GetInstance();
	}
	
	
	public FormationData(string src)
	{
		apdat_ = AppData.GetInstance();
		udat_   = UserData.GetInstance();
		Load(src);
	}
	
	
	public void Load(string src)
	{
		int i = 0;
		string[] tmp = StringUtil.Split(src, "\t");
		
		id_ = (int)JInteger.ParseInt(tmp[i++]);
		name_ = tmp[i++];
		
		// When GameDefines.ISForShenHe is set, each of the letters A to H in the name is replaced
		// by a single CJK character.
		if (GameDefines.ISForShenHe)
		{
			name_ = name_.Replace('A', '前');
			name_ = name_.Replace('B', '中');
			name_ = name_.Replace('C', '后');
			name_ = name_.Replace('D', '左');
			name_ = name_.Replace('E', '右');
			name_ = name_.Replace('F', '上');
			name_ = name_.Replace('G', '下');
			name_ = name_.Replace('H', '天');
		}
		
		string strFormation = tmp[i++];
		int[] formation_tmp = StringUtil.SplitIntegers(strFormation, ",");
		// Slot n takes list values 2n and 2n+1, so the column must hold at least 22 integers.
		formation_ = JTool.MakeArray<int[][]>(new int[]{11, 2});
		for (int num2 = 0; num2 < formation_.Length; num2++) {
			formation_[num2][0] = formation_tmp[num2 * 2];
			formation_[num2][1] = formation_tmp[num2 * 2 + 1];
		}
		
		explain_ = tmp[i++];
		rankKickTarget_ = (int)JInteger.ParseInt(tmp[i++]);
		flag_ = (int)JInteger.ParseInt(tmp[i++]);
	}

	public void NewGame()
	{
		// Found state is set directly rather than through ChangeState, so formations available
		// from the start are not marked new.
		state_ = STATE_UNFINDED;

		if (BitUtil.Check(flag_, FLAG_INIT))
		{
			state_ = STATE_FINDED;
		}
	}	
	
	
	
	// ----------------------------------------
	// シリアライズ 
	// ----------------------------------------
	public void Serialize(OutputStream os)
	{
		// Order is state, new_, then the 11 x 2 values as shorts row by row; Deserialize must read
		// the same sequence.
		StreamUtil.WriteShort(os, (short)state_);
		StreamUtil.WriteBoolean(os, new_);
		for (int y = 0; y < formation_.Length; y++)
		{
			for (int x = 0; x < formation_[y].Length; x++)
			{
				StreamUtil.WriteShort(os, (short)formation_[y][x]);
			}
		}
	}

	
	public void Deserialize(InputStream var_is)
	{
		state_ = StreamUtil.ReadShort(var_is);
		new_ = StreamUtil.ReadBoolean(var_is);
		// Relies on formation_ already having its 11 x 2 shape from Load.
		for (int y = 0; y < formation_.Length; y++)
		{
			for (int x = 0; x < formation_[y].Length; x++)
			{
				formation_[y][x] = StreamUtil.ReadShort(var_is);
			}
		}
	}
	
	
	// ----------------------------------------
	// 状態変更 
	// ----------------------------------------
	public void ChangeState(int state)
	{
		if (state_ == STATE_UNFINDED && state == STATE_FINDED)
		{
			new_ = true;
		}
		
		// Unlike FanActData.ChangeState, no state counter is reset here.
		state_   = state;
	}
	
	
	public static void UpdateStamemRole()
	{
		UserData udat = UserData.GetInstance();
		FormationData fd = AppData.GetInstance().formationData_[(int)udat.selectFormationId_];

		//メンバー設定		
		int member_sum = AppData.ClampMax(udat.memberPDataist_.Size(), 11);
		// Member list position m is matched to formation slot m, and at most 11 members are
		// processed; position 0 always gets role 0.
		for (int m = 0; m < member_sum; m++)
		{
			// Other slots take a role from formation_[m][1]: up to 2 gives 3, 3 to 5 gives 2, 6 to
			// 8 gives 1, and anything above 8 leaves role_ unchanged.
			PlayerData pdata = (PlayerData)udat.memberPDataist_.ElementAt(m);

			//ﾌｫｰﾒｰｼｮﾝから種類求める
			if (m == 0)
			{
				//GKroleに一括変換
				pdata.role_ = 0;
			}
			else if (fd.formation_[m][1] <= 2)
			{
				//FWroleに一括変換
				pdata.role_ = 3;
			}
			else if (fd.formation_[m][1] <= 5)
			{
				//MFroleに一括変換
				pdata.role_ = 2;
			}
			else if (fd.formation_[m][1] <= 8)
			{
				//DFroleに一括変換
				pdata.role_ = 1;
			}
		}
	}
	
	public static bool IsExistNew()
	{
		AppData apdat = AppData.GetInstance();
    	for (int i = 0; i < (int)apdat.formationData_.Length; i++)
    	{
    		if (apdat.formationData_[i].IsNew())
    		{
    			return true;
    		}
    	}
    	return false;
	}
	
	
	public static void RemoveNew()
	{
		AppData apdat = AppData.GetInstance();
    	for (int i = 0; i < (int)apdat.formationData_.Length; i++)
    	{
    		apdat.formationData_[i].new_ = false;
    	}
	}
	
	public bool IsNew()
	{
		if (new_)
		{
			return true;
		}
		return false;
	}
}
}
