/*
 * Contracts that let Unity components expose their Spine skeleton, skeleton data and animation
 * state, plus three bone-update events that pass along the component raising them.
 */
namespace Spine.Unity {
    public interface IAnimationStateComponent {
        AnimationState AnimationState { get; }
    }
    public interface ISkeletonAnimation {
        event UpdateBonesDelegate UpdateLocal;
        event UpdateBonesDelegate UpdateWorld;
        event UpdateBonesDelegate UpdateComplete;
        void LateUpdate();
        Skeleton Skeleton { get; }
    }
    public interface ISkeletonComponent {
        SkeletonDataAsset SkeletonDataAsset { get; }
        Skeleton Skeleton { get; }
    }
    public delegate void UpdateBonesDelegate(ISkeletonAnimation animatedSkeletonComponent);
}
