/*
 * Holds one player's profile and moves it to and from a stream in a fixed field order. Serialize
 * and Deserialize must walk the fields identically, so the array sizes set in the constructor
 * define the record layout. Both ends must pass the same isCaptainData to agree on whether two
 * name strings follow. Serialize sends the uniform from the UserData singleton, while Deserialize
 * stores the value it reads in originUniform_. Deserialized names are also filtered, recorded in
 * shared static lists and possibly replaced.
 */
using friend;
using System.Runtime.CompilerServices;
using java.io;
using bririlin.unity.util;
using Assets.Scripts.data;
namespace friend
{
	public class ServerPlayerData
	{
		public int id_;
		public int faceImg_;
		public int role_;
		public int[] param_base_;
		public int lv_;
		public int[] skillEquip_;
		public int[] initEnvironment_;
		public int originUniform_;
		public string name1_;
		public string name2_;
		public ServerPlayerData(int id)
		{
			this.id_ = id;
			this.faceImg_ = 0;
			this.role_ = 0;
			// These lengths (six base params, five skill slots, five environment slots) fix how
			// many values Serialize writes and Deserialize reads, so changing one changes the
			// stream layout.
			this.param_base_ = new int[6];
			this.lv_ = 0;
			this.skillEquip_ = new int[5];
			this.initEnvironment_ = new int[5];
			this.originUniform_ = 0;
			this.name1_ = string.Empty;
			this.name2_ = string.Empty;
		}
		public void Serialize(OutputStream os, bool isCaptainData)
		{
			// Every field except param_base_ is cast to short, so an int above 32767 wraps; for
			// example, 40000 is written as -25536.
			StreamUtil.WriteShort(os, (short)this.faceImg_);
			StreamUtil.WriteShort(os, (short)this.role_);
			for (int i = 0; i < this.param_base_.Length; i++)
			{
				StreamUtil.WriteInt(os, this.param_base_[i]);
			}
			StreamUtil.WriteShort(os, (short)this.lv_);
			for (int j = 0; j < this.skillEquip_.Length; j++)
			{
				StreamUtil.WriteShort(os, (short)this.skillEquip_[j]);
			}
			for (int k = 0; k < this.initEnvironment_.Length; k++)
			{
				StreamUtil.WriteShort(os, (short)this.initEnvironment_[k]);
			}
			StreamUtil.WriteShort(os, (short)game.UserData.GetInstance().selectUniform_);
			if (isCaptainData)
			{
				StreamUtil.WriteString(os, this.name1_);
				StreamUtil.WriteString(os, this.name2_);
			}
		}
		public void Deserialize(InputStream var_is, bool isCaptainData)
		{
			this.faceImg_ = StreamUtil.ReadShort(var_is);
			this.role_ = StreamUtil.ReadShort(var_is);
			for (int i = 0; i < this.param_base_.Length; i++)
			{
				this.param_base_[i] = StreamUtil.ReadInt(var_is);
			}
			this.lv_ = StreamUtil.ReadShort(var_is);
			for (int j = 0; j < this.skillEquip_.Length; j++)
			{
				this.skillEquip_[j] = StreamUtil.ReadShort(var_is);
			}
			for (int k = 0; k < this.initEnvironment_.Length; k++)
			{
				this.initEnvironment_[k] = StreamUtil.ReadShort(var_is);
			}
			this.originUniform_ = StreamUtil.ReadShort(var_is);
			if (isCaptainData)
			{
				this.name1_ = StreamUtil.ReadString(var_is);
				this.name2_ = StreamUtil.ReadString(var_is);
				// The static lists receive copies of the ConvBlockWord results before the
				// GetChangeToStr step, which replaces a name only when it returns a non-empty
				// string.
				this.name1_ = main.AppData.GetInstance().ConvBlockWord(this.name1_);
				this.name2_ = main.AppData.GetInstance().ConvBlockWord(this.name2_);
				MonkeyForBanhao.ServerPlayerNameList.Add(new string(this.name1_.ToCharArray()));
				MonkeyForBanhao.ServerPlayerNameList2.Add(new string(this.name2_.ToCharArray()));
				string changeToStr = MonkeyGaojiChange.GetChangeToStr(this.name1_);
				string changeToStr2 = MonkeyGaojiChange.GetChangeToStr(this.name2_);
				if (changeToStr.Length > 0)
				{
					this.name1_ = changeToStr;
				}
				if (changeToStr2.Length > 0)
				{
					this.name2_ = changeToStr2;
				}
			}
		}
	}
}
