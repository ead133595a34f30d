// Stand-in for the diagnostics library's tracer: one shared tracer handing its events to a
// System.Diagnostics TraceSource, with a file listener added by name.
using System.Diagnostics;

namespace DIAGNOSTICS
{
    public class CTracer
    {
        public static CTracer m_Tracer;

        private readonly TraceSource source;

        private CTracer(string traceSource)
        {
            source = new TraceSource(traceSource, SourceLevels.All);
        }

        public static void Initialize(string traceSource)
        {
            m_Tracer?.source.Close();
            m_Tracer = new CTracer(traceSource);
        }

        public void SetListener(string listenerName, string listenerFile)
        {
            source.Listeners[listenerName]?.Close();
            source.Listeners.Remove(listenerName);
            source.Listeners.Add(new TextWriterTraceListener(listenerFile, listenerName));
        }

        public void TraceEvent(TraceEventType eventType, int id, string message)
        {
            source.TraceEvent(eventType, id, message);
            source.Flush();
        }
    }
}
