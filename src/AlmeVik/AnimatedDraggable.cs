/*
 * Concrete touch entity with empty bodies for init and all four touch callbacks, so an object
 * carrying it receives forwarded touch events but responds to none of them.
 */
using UnityEngine;

namespace AlmeVik
{
    public class AnimatedDraggable : AbstractClickableEntity
    {
        Animator _anim;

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
