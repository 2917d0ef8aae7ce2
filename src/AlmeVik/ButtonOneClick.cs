/*
 * Abstract button that calls run immediately on press, after prepare was called once from init. It
 * ignores hold, release and execute, so the action fires on touch-down rather than when the tap
 * completes.
 */
using UnityEngine;

namespace AlmeVik
{
    public abstract class ButtonOneClick : AbstractClickableEntity
    {
        public abstract void prepare();

        public abstract void run();

        protected override void init()
        {
            prepare();
        }

        public override void onPress()
        {
            run();
        }

        public override void onHold(Vector3 where)
        {
            // nothing here
        }

        public override void onRelease()
        {
            // nothing here
        }

        public override void onExecute()
        {
            // nothing here
        }
    }
}
