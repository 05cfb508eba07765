/*
 * Ties the generic infinite scroller to transport history entries and adds nothing of its own.
 */
using UnityEngine;

using drataVio;
using drataVio.core.actions;

namespace prefabs
{
    public class TransportScroller : InfiniteScroller<GetTransports.TransportEntry>
    {
    }
}
