/*
 * Chain step that sets Animator parameters. On Enter, every Animator gets all the listed triggers
 * and then all the listed bools, and the next step is entered right away. Trigger entries and bool
 * entries are separate serializable subclasses of a base that holds only a name.
 */
using System;
using UnityEngine;

namespace People
{
    public class PeopleAnimator : PeopleBase
    {
        public class AnimatorPara
        {
            public string name;
        }
        [Serializable]
        public class AnimatorParaTrigger : AnimatorPara
        {
        }
        [Serializable]
        public class AnimatorParaBool : AnimatorPara
        {
            public bool value;
        }
        public Animator[] animators;
        public AnimatorParaTrigger[] animatorParaTriggers;
        public AnimatorParaBool[] animatorParaBools;
        public override void Enter()
        {
            base.Enter();
            foreach (var animator in animators)
            {
                foreach (var para in animatorParaTriggers)
                {
                    animator.SetTrigger(para.name);
                }
                foreach (var para in animatorParaBools)
                {
                    animator.SetBool(para.name, para.value);
                }
            }
            Exit();
        }
    }
}
