/*
 * Abstract touch entity whose overrides all have empty bodies, so every forwarded touch event is
 * ignored unless a subclass overrides it again.
 */
using UnityEngine;

namespace AlmeVik
{
    public abstract class AnimatedButton : AbstractClickableEntity
    {
        Animation _anim;

        protected override void init()
        {
        }

        public override void onPress()
        {
        }

        public override void onHold(Vector3 where)
        {
            // Hold button
        }

        public override void onRelease()
        {
            // Release button
        }

        public override void onExecute()
        {
            // Callback function
        }
    }
}
