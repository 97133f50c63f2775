// Stand-in for the Unity engine (UnityEngine): AsyncOperation (what Resources.UnloadUnusedAssets returns; always already done).
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction { }
}
