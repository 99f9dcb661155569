/*
 * Builds a 3D box as a ModelVisual3D from six faces, each given as either a WPF Visual or a Brush.
 * A static constructor prepares one shared unit quad and a visual-host material. Build hands each
 * face to CreateSide with a rotation. CreateSide pushes the quad out to the box surface, turns it
 * onto its side, and wraps it as a hosted 2D visual or a brush-painted model.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Winshoes_wpf
{
    public class CubeBuilder
    {
        public enum Side { Front, Back, Left, Right, Top, Bottom }

        public const double BASE_HEIGHT = 0.05;

        /// <summary>
        /// A unit square in the XY plane, centred on the origin and facing +Z. Every face of every
        /// box shares this one mesh and is placed only by its transform.
        /// </summary>
        static readonly MeshGeometry3D quadMesh;

        static CubeBuilder()
        {
            quadMesh = new MeshGeometry3D();
            quadMesh.Positions.Add(new Point3D(-0.5f, 0.5f, 0));
            quadMesh.Positions.Add(new Point3D(-0.5f, -0.5f, 0));
            quadMesh.Positions.Add(new Point3D(0.5f, -0.5f, 0));
            quadMesh.Positions.Add(new Point3D(0.5f, 0.5f, 0));

            // Texture coordinate (0,0) sits at the top-left corner, so a hosted visual or brush
            // appears upright rather than flipped vertically.
            quadMesh.TextureCoordinates.Add(new Point(0, 0));
            quadMesh.TextureCoordinates.Add(new Point(0, 1));
            quadMesh.TextureCoordinates.Add(new Point(1, 1));
            quadMesh.TextureCoordinates.Add(new Point(1, 0));

            quadMesh.Normals.Add(new Vector3D(0, 0, 1));
            quadMesh.Normals.Add(new Vector3D(0, 0, 1));
            quadMesh.Normals.Add(new Vector3D(0, 0, 1));
            quadMesh.Normals.Add(new Vector3D(0, 0, 1));

            // Both triangles wind counter-clockwise when seen from +Z, which makes +Z the front
            // side, matching the normals.
            quadMesh.TriangleIndices.Add(0);
            quadMesh.TriangleIndices.Add(1);
            quadMesh.TriangleIndices.Add(2);
            quadMesh.TriangleIndices.Add(0);
            quadMesh.TriangleIndices.Add(2);
            quadMesh.TriangleIndices.Add(3);

            visualHostMaterial = new DiffuseMaterial(new SolidColorBrush(Colors.White));
            // With this flag set, a Viewport2DVisual3D draws its hosted 2D visual in place of this
            // material's white brush.
            visualHostMaterial.SetValue(Viewport2DVisual3D.IsVisualHostMaterialProperty, true);
        }


        private static Visual3D CreateSide(object material, Rotation3D rotation)
        {


            // The children apply in order: the quad first moves out to z = 0.5, then rotates about
            // the origin, so each face lands on a box spanning -0.5 to 0.5. For example, Right
            // rotates (0,0,0.5) by 90° about Y, giving (0.5,0,0).
            var translation = new Transform3DGroup();
            var trans1 = new TranslateTransform3D(0, 0, 0.5);
            translation.Children.Add(trans1);
            translation.Children.Add(new RotateTransform3D(rotation));

            if (material is Visual)
            {
                // Hosting a Visual keeps it a live 2D element drawn onto the face.
                return new Viewport2DVisual3D
                {
                    Geometry = quadMesh,
                    Visual = (Visual)material,
                    Material = visualHostMaterial,
                    Transform = translation
                };
            }
            else
            {
                // A non-null material that is neither a Visual nor a Brush makes this cast throw
                // InvalidCastException.
                var geo = new GeometryModel3D(quadMesh, new DiffuseMaterial((System.Windows.Media.Brush)material));

                return new ModelVisual3D
                {
                    Content = geo,
                    Transform = translation
                };
            }

        }

        static readonly Material visualHostMaterial;

        /// <summary>
        /// Builds a box with its sides being given as visuals or brushes.
        /// </summary>
        public static ModelVisual3D Build(object front, object back, object left, object right, object top, object bottom)
        {
            var dictionary = new Dictionary<Side, Visual3D>();

            // Front needs no turn because the quad already faces +Z. Top's -90° about X carries
            // (0,0,0.5) to (0,0.5,0).
            dictionary[Side.Front] = CreateSide(front, new AxisAngleRotation3D(new Vector3D(1, 0, 0), 0));
            dictionary[Side.Back] = CreateSide(back, new AxisAngleRotation3D(new Vector3D(0, 1, 0), 180));
            dictionary[Side.Left] = CreateSide(left, new AxisAngleRotation3D(new Vector3D(0, 1, 0), -90));
            dictionary[Side.Right] = CreateSide(right, new AxisAngleRotation3D(new Vector3D(0, 1, 0), 90));
            dictionary[Side.Top] = CreateSide(top, new AxisAngleRotation3D(new Vector3D(1, 0, 0), -90));
            dictionary[Side.Bottom] = CreateSide(bottom, new AxisAngleRotation3D(new Vector3D(1, 0, 0), 90));

            var result = new ModelVisual3D();
            foreach (var v in dictionary.Values)
                result.Children.Add(v);

            return result;
        }
    }
}
