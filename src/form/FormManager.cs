/*
 * Keeps a single lazily created form manager that targets 20 frames per second and remembers the
 * previous top form between updates. Before each update it compares the current top form with that
 * memory: a type 0 sub form (id 4) gets a wait of 5 when its character index changes, and gets a
 * fresh touch-invalid time when the previous top form had id 9. After each update a loop counter
 * advances.
 */
using UnityEngine;
using System;
using bririlin.unity.form;
using main;
using bririlin.unity.ui;

namespace form {
	public class FormManager : bririlin.unity.form.FormManagerBase {
		static FormManager instance_;

		private int lastTopFormId_;
		private int lastTopFormType_;
		private int lastTopFormChara_;
		
		public int loopCounter_;
	    /// <summary>获取单实例</summary>
		public static FormManager GetInstance() {
			if (instance_ == null) {
				instance_ = new FormManager();
			}
			
			return instance_;
		}
		
		/// <summary>构造器</summary>
		internal FormManager() {
			SetTargetFps(20);
			// -1 matches no form id, so the first update never counts as a repeat of the previous
			// form.
			this.lastTopFormId_ = -1;
			this.lastTopFormType_ = -1;
		}
		
		/// <summary>恢复</summary>
		public override void Resume() {
			base.Resume();
		}

		/// <summary>事前处理</summary>
		protected override void PreUpdate() {
			base.PreUpdate();

			FormBase topForm = this.GetTopForm();

			if(topForm.GetId() == 4) {
				// The cast assumes every form with id 4 is a SubForm.
				SubForm subForm = (SubForm)topForm;

				if(topForm.GetId() == this.lastTopFormId_) {
					// Both checks must see type 0, this update and the last one, before a
					// character change triggers the wait.
					if(subForm.type_ == 0 && subForm.type_ == this.lastTopFormType_) {
						if(subForm.humanCharaIndex_ != this.lastTopFormChara_) {
							subForm.wait_ = 5;
						}
					}
				}

				if(this.lastTopFormId_ == 9 && subForm.type_ == 0) {
					subForm.touchInvalidTime_ = java.lang.JSystem.CurrentTimeMillis();
				}

				this.lastTopFormType_ = subForm.type_;
				this.lastTopFormChara_ = subForm.humanCharaIndex_;
			}

			this.lastTopFormId_ = topForm.GetId();

			AppData appData = AppData.GetInstance();

			appData.UpdateTimeData(2);
		}
		
		/// <summary>更新后处理</summary>
		protected override void Updated() {
			AppData appData = AppData.GetInstance();
			// The modulo wraps the counter to 0 when it would reach int.MaxValue, so the increment
			// never overflows.
			this.loopCounter_ = (this.loopCounter_ + 1) % int.MaxValue;
			base.Updated();
		}
		
		/// <summary>事前绘制处理</summary>
		protected override void PreDraw() {
			base.PreDraw();
		}
		
		/// <summary>绘制后处理</summary>
		protected override void Drawn() {
			base.Drawn();
		}

		public void CheckWiFi()
		{
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				Debug.LogWarning("没网啊，大兄弟");
				Dialog dialog = new bririlin.unity.ui.Dialog(3, "网络问题");
				string message1 = "好的,";
				dialog.SetText("亲，没网哦，请连接网络再试~~");
				dialog.SetButtons(message1.Split(","[0]));
				int result = dialog.Show();
				// The game exits whatever button the dialog returns.
				this.ExitGame();
			}
		}
	}
}
