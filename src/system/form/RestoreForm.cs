/*
 * Runs a purchase-restore call on a background thread and shows a connecting indicator until it
 * finishes. result_ stays -1 while the call is pending and becomes 1 on success or 0 on failure.
 * Update polls it each frame; once it is set, Update pushes the optional follow-up form and any
 * message returned by the call, then pops this form.
 */
using form;
using java.lang;
using bririlin.unity.form;
using bririlin.unity.ui;
using system.billing.ui;

namespace system.form
{
    public class RestoreForm : MyFormBase
    {
        public const int FORMID_RESTORE = 906;

        /// <summary>
        /// Optional form pushed after the restore completes.
        /// </summary>
        private FormBase next_;
        /// <summary>
        /// Filled through the out parameter of the restore call and pushed as a message when not
        /// null.
        /// </summary>
        private string message_;

        public RestoreForm(FormBase next = null) : base(FORMID_RESTORE)
        {
            next_ = next;
        }

        public override string ToString()
        {
            return "RestoreForm";
        }

        public override bool Init()
        {
            base.Init();

            SetSoftLabel(string.Empty, string.Empty, null, null);

            // -1 marks the call as pending for both Draw and Update, and it must be set before the
            // thread starts.
            result_ = -1;

            JThread t = new JThread(new System.Threading.ThreadStart(() =>
            {
                BillingManager billingMan = BillingManager.GetInstance();
                // message_ is written during the call, before result_ is assigned, so Update reads
                // result_ first.
                result_ = !billingMan.CallRestoreFlow(out message_) ? 0 : 1;
            }));

            t.Start();

            return true;
        }

        public override void Draw(Graphics graphics)
        {
            base.Draw(graphics);

            if (result_ == -1)
            {
                // 通信中表示
                ConnectForm.DrawConnect(graphics);
            }
        }

        public override bool Update()
        {
            base.Update();

            if (result_ != -1)
            {
                // Pushes run in a fixed order: the follow-up form, then the message, then Pop
                // removes this form.
                if (next_ != null)
                {
                    Push(next_);
                }
                if (message_ != null)
                {
                    Push(message_);
                }

                return Pop();
            }

            return true;
        }

        public override bool CheckMainWindow()
        {
            return false;
        }
    }
}
