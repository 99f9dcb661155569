// Stand-in de SUT.PrintEngine (aperçu avant impression) : passe par la boîte d'impression du système, sans aperçu.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SUT.PrintEngine.Utils
{
    public static class PrintControlFactory
    {
        public static PrintControl Create(Size visualSize, Visual visual)
        {
            return new PrintControl(visual);
        }
    }

    public class PrintControl
    {
        private readonly Visual visuel;

        public PrintControl(Visual visual)
        {
            visuel = visual;
        }

        public void ShowPrintPreview()
        {
            PrintDialog dialogue = new PrintDialog();
            if (dialogue.ShowDialog() == true)
            {
                dialogue.PrintVisual(visuel, "");
            }
        }
    }
}
