/*
 * One step of a People component chain that plays legacy Animation clips. Enter applies every
 * configured operation to every Animation, playing either the default clip or a named clip. It
 * then hands over to the next step at once, without waiting for the clips to finish.
 */
using System;
using UnityEngine;

namespace People
{
    public class PeopleAnimation : PeopleBase
    {
        public enum Oper
        {
            Play,
            PlayByName,
        }
        [Serializable]
        public class OperStr
        {
            public Oper oper;
            public string PlayByName;
        }
        public Animation[] animations;
        public OperStr[] opers;
        public override void Enter()
        {
            base.Enter();
            foreach (var tar in animations)
            {
                // For each Animation, the operations run in list order.
                foreach (var tarOper in opers)
                {
                    switch (tarOper.oper)
                    {
                        case Oper.Play:
                            tar.Play();
                            break;
                        case Oper.PlayByName:
                            tar.Play(tarOper.PlayByName);
                            break;
                        default:
                            break;
                    }
                }
            }
            Exit();
        }
    }

}
