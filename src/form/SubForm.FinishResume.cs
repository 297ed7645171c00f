/*
 * Finish empties the effect list shared by all SubForm instances and, for type 100, restores the
 * game frame's scale; Resume only returns true.
 */
using java.lang;
using java.util;
namespace form
{
    public partial class SubForm : MyFormBase, JRunnable
    {
        public override bool Finish()
        {
            if (form.SubForm.effect_.Size() > 0)
            {
                form.SubForm.effect_.RemoveAllElements();
            }
            // A saveScale_ of -1 is treated as no saved scale, so the frame's scale is left
            // unchanged.
            if (this.type_ == 100 && this.saveScale_ != -1)
            {
                this.apdat_.frmGame_.SetScale(this.saveScale_);
            }
            return true;
        }
        public override bool Resume()
        {
            return true;
        }
    }
}
