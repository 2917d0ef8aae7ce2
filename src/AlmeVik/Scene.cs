/*
 * Abstract screen that animates in and out when SceneHandle asks. Start subscribes it to
 * SceneHandle's in, out and back events and then deactivates it, and each handler acts only when
 * the event names this scene. Entering calls OnSceneLoaded, disables touch input and plays the in
 * state. The end methods re-enable touch and switch the animator off, and the out end also
 * deactivates the object. The four Start and End methods are not called from this code, so their
 * subclass hooks run only if something invokes them by name, such as an animation event.
 */
using System;
using UnityEngine;

namespace AlmeVik
{
    public abstract class Scene : MonoBehaviour
    {
        Animator _animator;
        int animatedInID;
        int animatedOutID;

        public String animatedInName;

        public String animatedOutName;

        public Scene previous;
        public Scene next;

        public abstract void OnSceneLoaded();

        public abstract void OnAnimatedInStart();

        public abstract void OnAnimatedInEnd();

        public abstract void OnAnimatedOutStart();

        public abstract void OnAnimatedOutEnd();


        void Awake()
        {
            _animator = GetComponent<Animator>();

            // State names are hashed once in Awake, so changing animatedInName or animatedOutName
            // afterwards has no effect.
            animatedInID = Animator.StringToHash(animatedInName);

            animatedOutID = Animator.StringToHash(animatedOutName);

            // The animator stays off until a transition starts, and each transition end switches
            // it off again.
            _animator.enabled = false;
        }

        void Start()
        {
            SceneHandle.instance.requestAnimatedIn += new SceneHandle.AnimatedIn(_whenNeedAnimatedIn);
            SceneHandle.instance.requestAnimatedOut += new SceneHandle.AnimatedOut(_whenNeedAnimatedOut);
            SceneHandle.instance.requestBackButton += new SceneHandle.BackButton(_whenNeedBackButton);

            initDone();
        }

        protected virtual void initDone()
        {
            // Every scene hides itself after subscribing, and SceneHandle.Animating reactivates
            // the one it shows. A subclass that overrides initDone without calling base stays
            // visible.
            gameObject.SetActive(false);
        }

        void _whenNeedAnimatedIn(Scene whatscene)
        {
            if (whatscene == this)
            {
                OnSceneLoaded();
                AnimatedIn();
            }
        }

        void _whenNeedAnimatedOut(Scene whatscene)
        {
            if (whatscene == this)
            {
                AnimatedOut();
            }
        }

        void _whenNeedBackButton(Scene whatscene)
        {
            if (whatscene == this)
            {
                BackButton();
            }
        }

        void AnimatedIn()
        {
            // Ngăn người chơi click chuột trong lúc chạy transition
            TouchHandle.instance.activeMouse(false);

            // Bật animation và khởi chạy
            _animator.enabled = true;
            _animator.Play(animatedInID);
        }

        void AnimatedOut()
        {
            // Ngăn người chơi click chuột trong lúc chạy transition
            TouchHandle.instance.activeMouse(false);

            _animator.enabled = true;
            _animator.Play(animatedOutID);
        }

        void AnimatedInStart()
        {
            OnAnimatedInStart();
        }

        void AnimatedInEnd()
        {
            TouchHandle.instance.activeMouse(true);
            _animator.enabled = false;

            OnAnimatedInEnd();
        }

        void AnimatedOutStart()
        {            
            OnAnimatedOutStart();
        }

        void AnimatedOutEnd()
        {
            TouchHandle.instance.activeMouse(true);
            _animator.enabled = false;

            OnAnimatedOutEnd();

            // Deactivation comes last, so the OnAnimatedOutEnd hook still runs while the object is
            // active.
            gameObject.SetActive(false);
        }

        public virtual void BackButton()
        {

        }

        public virtual void NextButton()
        {
            // When next is unset, NextButton does nothing.
            if (next != null)
                SceneHandle.instance.Animating(next, this);
        }
    }
}
