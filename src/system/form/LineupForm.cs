/*
 * Shows a lineup screen. Init loads a layout resource and the showable lineup entries. Draw
 * renders the first entry's image and its explanation text, revealed in clipped steps as frame_
 * advances. Update moves a selection across the entries plus a final return command. Keys and
 * touch areas stay inactive until the reveal finishes and Draw sets push_. select_ runs from 0 to
 * linups_.Length, and the value linups_.Length stands for the return command in key handling,
 * touch values and DrawCommand alike.
 */
using form;
using bririlin.unity.io;
using bririlin.unity.system.lineup.ui;
using bririlin.unity.ui;
using surface;
using system.lineup;

namespace system.form
{
    public class LineupForm : MyFormBase
    {
        public const int FORMID_LINEUP = 903;
        public const int TYPE_MAIN = 0;

        /// <summary>
        /// Used both as the record-name bits passed to SetRecordNameBits and as the seb index of
        /// the background sprite.
        /// </summary>
        internal const int RESLINEUPLAY_SEB_BG = 0;

        public int type_;
        /// <summary>
        /// Ranges over 0..linups_.Length, where linups_.Length is the return command rather than an
        /// entry.
        /// </summary>
        private int select_;

        /// <summary>
        /// Advanced once per Update and read by Draw to time the text reveal.
        /// </summary>
        private int frame_;
        private LineupData[] linups_;

        /// <summary>
        /// Built lazily on the first Draw and kept, so the explanation text is laid out only once.
        /// </summary>
        private TextLayout lay_;
        /// <summary>
        /// Cumulative clip heights for each reveal step, chosen from the laid-out text height.
        /// </summary>
        private int[] clip_;
        /// <summary>
        /// Set by Draw once every reveal step has shown; gates the highlight, the touch areas, the
        /// return button and all key input in Update.
        /// </summary>
        private bool push_;

        /// <summary>
        /// Static and shared: set in Init, disposed and nulled in Finish.
        /// </summary>
        internal static ResourceManager resLineupLayout_;

        public LineupForm() : base(FORMID_LINEUP)
        {
        }

        public LineupForm(int type) : base(FORMID_LINEUP)
        {
            type_ = type;
            select_ = 0;
        }

        /// <summary>
        /// Has a single row indexed by type_, so SetSoftlabel only works while type_ is TYPE_MAIN
        /// (0).
        /// </summary>
        private static readonly int[][] configData_ = new int[][]
        {
            new int[] { 0, 0 },
        };

        public override string ToString()
        {
            return "LineupForm:" + type_;
        }

        public override bool Init()
        {
            base.Init();

            MyLineup myLinup = MyLineup.GetInstance();
            ResourceManager resManager = new ResourceManager(null, null, null, null, null, null, null);
            resLineupLayout_ = resManager.SetRecordNameBits(RESLINEUPLAY_SEB_BG);
            resLineupLayout_.Load(Storage.Read(3, false, "lineup_layout.dat"), 3);

            linups_ = myLinup.GetShowableLineups();
            // Starts the cursor on the return command, one past the last entry.
            select_ = linups_.Length;

            apdat_.SaveSystem();
            SetSoftlabel();

            return true;
        }

        public override void Draw(Graphics graphics)
        {
            base.Draw(graphics);

            Font.PushLocalizeSetting(false);

            int[] layoutImg = resLineupLayout_.seb[RESLINEUPLAY_SEB_BG].GetSprite(0, 0);
            // Centres a 240-wide content area horizontally.
            int x = (view_.GetGameWidth() - 240) / 2;
            // Centres the sprite height plus 30 vertically; with a game height of 400 and a sprite
            // height of 120, y = (400 - 150) / 2 = 125.
            int y = (view_.GetGameHeight() - (layoutImg[5] + 30)) / 2;

            graphics.SetColor(255, 255, 255);
            graphics.DrawString(BririlinText.LT("オススメアプリ情報"), 120.0f, (float)(y - 31), 2);
            // Stretches the background across the full game width, taking image index and source
            // rectangle from the sprite entries 1 to 5.
            graphics.DrawScaledImage(resLineupLayout_.img[layoutImg[1]], 0.0f, y, view_.GetGameWidth(), layoutImg[5], layoutImg[2], layoutImg[3], layoutImg[4], layoutImg[5]);

            LineupData data = linups_[0];
            graphics.DrawImage(data.GetImage(), (float)(x + 5), (float)(y + 9));

            int xx = x + 40 + 33;
            int yy = y + 12;

            // The highlight appears only when an entry, not the return command, is selected and
            // input is enabled.
            if (select_ < linups_.Length && push_)
            {
                graphics.SetColor(Graphics.GetColorOfRGB(255, 187, 76));
                graphics.FillRect(xx, yy + 22 - 26, 160.0f, 61.0f);
            }

            if (lay_ == null)
            {
                string str = data.GetExplain();
                int w = 58;

                lay_ = new TextLayout();
                lay_.SetSize(160.0f, w);
                lay_.SetAnchor(34);
                lay_.SetColor(Graphics.GetColorOfRGB(0xff, 0xff, 0xfe));
                lay_.SetLineSpace(8);
                lay_.SetText(str);
                lay_.Flush();

                int h = lay_.GetHeight();
                // With w = 58 the limits are 36 and 46. Text up to 36 high, or over 46, is
                // revealed in three steps of 19, 38 and 58; text between them is revealed in two
                // steps of 29 and 58.
                if (h <= w / 2 + 6 + 1)
                {
                    clip_ = new int[] { 19, 38, 58 };
                }
                else if (h <= w / 2 + 16 + 1)
                {
                    clip_ = new int[] { 29, 58 };
                }
                else
                {
                    clip_ = new int[] { 19, 38, 58 };
                }
            }

            // The reveal starts 10 frames in and moves one step every 10 frames; at frame_ 25, c =
            // 15 and p = 1, so the clip is clip_[1].
            int c = frame_ - 10;
            if (c >= 0 && lay_ != null)
            {
                int p = c / 10;
                // With three steps, p first reaches 3 at frame_ 40, which enables input for the
                // rest of the form's life.
                if (!push_ && p >= clip_.Length)
                {
                    push_ = true;
                }

                // After the last step p is pinned to the final clip, so the full text stays
                // visible.
                if (p >= clip_.Length)
                {
                    p = clip_.Length - 1;
                }

                graphics.ClipRect(0.0f, yy - 2, view_.GetGameWidth(), clip_[p], true);
                lay_.Draw(graphics, (float)xx, (float)(yy - 2));
                graphics.PopClip();
            }

            if (push_)
            {
                // Touch area over the entry band, tagged 0x20000 with low bits 0, the first
                // entry's index.
                GameView.AddTouch(graphics, 2, 0, y, view_.GetGameWidth(), 77, 0x20000);
            }

            // The return button sits a fixed 109 pixels below the band's top.
            int yb = y + 109;

            if (push_)
            {
                graphics.SetColor(79, 79, 79);
                graphics.FillRect(x + 49, yb, 148.0f, 37.0f);
                graphics.SetColor(0xd9, 0xed, 0xff);
                graphics.FillRect(x + 49 + 1, yb + 1, 146.0f, 1.0f);
                graphics.SetColor(108, 167, 255);
                graphics.FillRect(x + 49 + 1, yb + 2, 146.0f, 34.0f);

                graphics.SetColor(0xff, 0xff, 0xfe);

                // The button is drawn as active only when select_ equals linups_.Length, the
                // return-command index.
                int[] r = DrawCommand(graphics, BririlinText.LT("タイトル画面へ"), 120, yb + 14, 2, select_ == linups_.Length, 5, false);
                bririlin.unity.surface.TouchOption param = bririlin.unity.surface.TouchOption.Create(256).Margin(50, 50, 10, 20);
                // The code 0x20000 | linups_.Length ties this button to the same select_ value
                // that Update treats as the return command.
                GameView.AddTouch(graphics, 2, r[0], r[1], r[2], r[3], 0x20000 | linups_.Length, param);
            }

            Font.PopLocalizeSetting();
        }

        public override bool Finish()
        {
            base.Finish();

            if (resLineupLayout_ != null)
            {
                resLineupLayout_.Dispose();
            }
            // Nulled even when already null so a later Init starts from a fresh resource.
            resLineupLayout_ = null;

            MyLineup myLinup = MyLineup.GetInstance();
            myLinup.UnloadImage();

            return true;
        }

        public override bool Resume()
        {
            base.Resume();

            return true;
        }

        public override bool Update()
        {
            base.Update();

            // The modulo stops overflow: at int.MaxValue - 1 the sum equals int.MaxValue and wraps
            // to 0.
            frame_ = (frame_ + 1) % int.MaxValue;

            if (push_)
            {
                // One slot per entry plus the return command; the "+ n" keeps the step back
                // non-negative. With one entry, n = 2 and stepping back from 0 gives (0 - 1 + 2) %
                // 2 = 1.
                int n = linups_.Length + 1;

                if (canvas_.CheckKeyPulse(0x20000))
                {
                    select_ = (select_ - 1 + n) % n;
                }
                if (canvas_.CheckKeyPulse(0x80000))
                {
                    select_ = (select_ + 1 + n) % n;
                }

                if (canvas_.CheckKeyPulse(0x100000))
                {
                    // An entry index opens that entry's URL and keeps the form open; the
                    // return-command index pops the form instead.
                    if (select_ < linups_.Length)
                    {
                        Canvas.OpenBrowser(linups_[select_].GetURL());
                    }
                    else
                    {
                        return Pop();
                    }
                }
            }

            // Drawing is driven from Update through the form manager, which redraws every form.
            formMan_.DrawAllForms();
            SetSoftlabel();

            return true;
        }

        public int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor)
        {
            return apdat_.DrawCommand(g, str, x, y, anchor, active, margin, cursor, (bririlin.unity.form.FormBase)this, loopCounter_);
        }

        public override int GetTouchValue(int type, int index)
        {
            // Only the upper 16 bits choose the group, so 0x20001 is handled as 0x20000; the low
            // bits hold the index added when the area was registered.
            type = (int)(type & 0xffff0000L);

            switch (type)
            {
                case 0x20000:
                    return select_;
                default:
                    return base.GetTouchValue(type, index);
            }
        }

        public override void SetTouchValue(int type, int value)
        {
            type = (int)(type & 0xffff0000L);

            switch (type)
            {
                case 0x20000:
                    select_ = value;
                    break;
                default:
                    base.SetTouchValue(type, value);
                    break;
            }
        }

        public override bool CheckMainWindow()
        {
            return false;
        }

        /// <summary>
        /// Looks up both soft-label indices from the configData_ row for type_.
        /// </summary>
        public void SetSoftlabel()
        {
            int a = configData_[type_][0];
            int b = configData_[type_][1];

            SetSoftLabel(main.AppData.softLabels_[a], main.AppData.softLabels_[b], null, null);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
