/*
 * Base class for profile pages. Both refresh hooks do nothing, so a page overrides only the ones
 * it needs.
 */
using UnityEngine;

using drataVio;
using drataVio.core;
using drataVio.models;
using drataVio.models.profiles;

namespace prefabs.profile
{
    public abstract class AProfilePage : MonoBehaviour
    {
        public virtual void RefreshUser()
        {
        }

        public virtual void RefreshGroup()
        {
        }
    }
}
