// Stand-in de 3DTools (rotation et zoom d'une vue 3D à la souris) : montre son enfant, sans rotation.
using System.Windows.Controls;

namespace _3DTools
{
    public class TrackballDecorator : Decorator
    {
    }
}
