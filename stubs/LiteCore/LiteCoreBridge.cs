// Stand-in for the embedded database's native engine (not served here): runs an engine call and
// turns a null result into an exception carrying the engine's error.
using LiteCore.Interop;

namespace LiteCore
{
    public unsafe delegate void* C4TryLogicDelegate(C4Error* err);

    public static unsafe class LiteCoreBridge
    {
        public static void* Check(C4TryLogicDelegate block)
        {
            var err = new C4Error();
            var result = block(&err);
            if (result == null) {
                throw new InvalidOperationException($"Engine error {err.domain}/{err.code}");
            }

            return result;
        }
    }
}
