/*
 * Abstract button that plays a state named "Animation" on its Animator (when there is one) on
 * execute. It then waits animTime seconds in a coroutine, restores the normal sprite and calls
 * run. While pressed it shows OnHold and scales the transform up, and release undoes both; these
 * sprite and scale steps run only when both sprites are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AlmeVik
{
    public abstract class ButtonAnimated : AbstractClickableEntity
    {
        public Sprite OnNormal;
        public Sprite OnHold;

        protected SpriteRenderer sr;
        protected Animator anim;

        bool isAnimating;
        float _timeAnim;

        public float animTime;

        public abstract void prepare();

        public abstract void run();

        protected override void init()
        {
            anim = GetComponent<Animator>();
            sr = GetComponent<SpriteRenderer>();

            prepare();
        }

        public override void onPress()
        {
            if (OnNormal != null && OnHold != null)
            {
                sr.sprite = OnHold;
                // Scale grows 1.4 times while pressed; onRelease undoes it.
                sr.transform.localScale = sr.transform.localScale * 1.4f;
            }
        }

        public override void onHold(Vector3 where)
        {
            // Hold button
        }

        public override void onRelease()
        {
            if (OnNormal != null && OnHold != null)
            {
                sr.sprite = OnNormal;
                // Dividing by the same factor reverses the press: for example, a scale of 1 goes
                // to 1.4 and back to 1, provided each press is matched by one release.
                sr.transform.localScale = sr.transform.localScale / 1.4f;
            }

        }

        public override void onExecute()
        {
            // A tap while the animation runs starts no second run.
            if (!isAnimating)
                StartCoroutine(_Animation());
        }

		/// <summary>
		/// Clearing isAnimating here ends the wait loop in _Animation at its next check, so run
		/// fires before animTime has fully elapsed.
		/// </summary>
		void AnimDone()
		{
			isAnimating = false;
		}

		IEnumerator _Animation()
		{
			if(anim != null)
			{
                anim.Play("Animation");
			}

            isAnimating = true;
            _timeAnim = animTime;
            // Counts animTime down once per frame; for example, 0.5 seconds at 60 fps takes about
            // 30 frames. An animTime of 0 or less skips the loop, so run follows at once.
            while (isAnimating && _timeAnim > 0)
            {
                _timeAnim -= Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            if (OnNormal != null && OnHold != null)
                sr.sprite = OnNormal;

            isAnimating = false;

            run();
		}
	}
}
