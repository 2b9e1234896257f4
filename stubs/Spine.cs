// Stand-in of the Spine runtime's types (Spine, Spine.Unity) and of the FreeParallax types: empty,
// as the game names them but calls nothing of them.
namespace Spine
{
    public class AtlasPage { }
    public class Skeleton { }
    public class ExposedList<T> { }
    public class Event { }
    public class AnimationState { }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset { }
}

public class FreeParallax { }

public class FreeParallaxElement { }
