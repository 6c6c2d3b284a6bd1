/*
 * Wraps a COM object's connection point container so event sinks can attach to one connection
 * point, found in Init by interface GUID.
 */
namespace UMSOCXLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Runtime.InteropServices.ComTypes;

    internal sealed partial class _DUmsocxEvents_EventProvider : _DUmsocxEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            IConnectionPoint oConnectionPoint = null;
            // The interface identifier is built from its 16 raw bytes rather than a string.
            Guid strGuid = new Guid(new byte[] {
                207,
                15,
                61,
                106,
                211,
                1,
                100,
                72,
                183,
                92,
                109,
                185,
                60,
                174,
                37,
                125});

            // The connection point found for that GUID is cached in a field, and a fresh empty
            // sink-helper list is then created.
            m_ConnectionPointContainer.FindConnectionPoint(ref strGuid, out oConnectionPoint);
            m_ConnectionPoint = oConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public _DUmsocxEvents_EventProvider(Object ObjectWithEvents)
        {
            // This cast throws if the object does not implement IConnectionPointContainer.
            m_ConnectionPointContainer = (IConnectionPointContainer)ObjectWithEvents;
        }

        public void Dispose()
        {
            // Finalize runs the teardown here, and the finalizer is then suppressed so it does not
            // run again when collected.
            Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
