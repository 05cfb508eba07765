using drataVio.core.actions;

namespace prefabs
{
    /// <summary>
    /// The report history of all transports.
    /// </summary>
    public class OutpostSectionList : AOutpostSection
    {
        public TransportScroller scroller;

        public override void Refresh()
        {
            new GetTransports().Run(result => scroller.SetData(result.transports, true));
        }
    }
}
