/*
 * Base for components that run in sequence on one GameObject. In Awake each finds the next enabled
 * sibling, and calling Exit enters that sibling, so a single Enter call runs the chain in
 * component order. The file also declares ArrayExAttribute, which carries an optional array
 * element type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace People
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public class ArrayExAttribute : PropertyAttribute
    {
        public Type arrayElementType;
        public ArrayExAttribute(Type arrayElementType = null)
        {
            this.arrayElementType = arrayElementType;
        }
    }
    public abstract class PeopleBase : MonoBehaviour
    {
        PeopleBase Next;
        private void Awake()
        {
            // Only components enabled at Awake count. With A, B and C enabled, A links to B and B
            // links to C, while C, being last, keeps a null Next.
            var selfAll = GetComponents<PeopleBase>().Where(q => q.enabled == true).ToArray();
            for (int i = 0; i < selfAll.Length; i++)
            {
                if (selfAll[i] == this)
                {
                    if (i + 1 < selfAll.Length)
                    {
                        Next = selfAll[i + 1];
                    }
                    break;
                }
            }
        }
        void Start()
        {
        }
        public virtual void Enter()
        {
        }
        /// <summary>
        /// Subclasses call Exit when they finish; the last step ends the chain.
        /// </summary>
        protected virtual void Exit()
        {
            if (Next != null)
            {
                Next.Enter();
            }
        }
        /// <summary>
        /// Moves selectCount random items out of tar and points tar at a new list holding them in
        /// pick order; the original list keeps the rest. selectCount must not exceed the count, or
        /// indexing an emptied list throws.
        /// </summary>
        protected void RandomSelect<T>(ref List<T> tar, int selectCount)
        {
            var r = new List<T>();
            for (int i = 0; i < selectCount; i++)
            {
                var index = UnityEngine.Random.Range(0, tar.Count);
                r.Add(tar[index]);
                tar.RemoveAt(index);
            }
            tar = r;
        }
    }
}
