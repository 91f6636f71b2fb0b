using System.Collections.ObjectModel;

namespace Quasalia.Controls.ValvoLor.Engine2D.Scene
{
    /// <summary>
    /// Represents a mother SceneNode - one that hosts child nodes (children may also be mothers)
    /// </summary>
    public interface IMotherSceneNode : ISceneNode
    {
        /// <summary>
        /// Returns a collection of child SceneNodes
        /// </summary>
        ObservableCollection<ISceneNode> ChildNodes { get; }

        /// <summary>
        /// Returns the first instance of SceneNode of type <typeparamref name="TNode"/> under this motherNode in the SceneGraph
        /// </summary>
        TNode Find<TNode>();
    }
}
