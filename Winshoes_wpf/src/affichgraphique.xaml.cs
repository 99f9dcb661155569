/*
 * Animates the height of row 2 of the zonegraph2D grid to show or hide a video area.
 * AnimerCadrevideo runs a one-second DoubleAnimation on the AnimatableGridHeight dependency
 * property and shows or collapses the splitter. OnPropertyChanged then copies each animated value
 * into row 2 as a star height.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Net.Mail;
using System.Windows.Input;


namespace Winshoes_wpf
{
	public partial class Affichgraphique : UserControl
	{
		//la variable 2d
		public static readonly DependencyProperty AnimatableGridHeightProperty2 = DependencyProperty.Register("AnimatableGridHeight", typeof(double), typeof(Affichgraphique), new PropertyMetadata(0.0));
		public Affichgraphique()
		{
			InitializeComponent();
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			
			base.OnPropertyChanged(e);

			// This runs on every animation tick. Row 0 is pinned at 1 star, so a value of 0.5
			// gives row 2 half the star space of row 0, and 0 gives it none.
			if (e.Property == AnimatableGridHeightProperty2)
			{
				//affecter la taille a la ligne 2 de la zone 2d
				zonegraph2D.RowDefinitions[2].Height = new GridLength((double)e.NewValue, GridUnitType.Star);
			}
		}

		public void AnimerCadrevideo(string sens)
		{
			
			// Only the exact string "afficher" shows the area. Any other value, null included,
			// takes the hide branch.
			if (sens == "afficher")
			{
				
				// Pinning row 0 at 1 star makes the animated row 2 value a ratio against row 0.
				zonegraph2D.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
				DoubleAnimation lerectanglethumbnails = new DoubleAnimation();
				lerectanglethumbnails.From = 0.5;
				lerectanglethumbnails.To = 1;
				lerectanglethumbnails.Duration = new TimeSpan(0, 0, 0, 1, 0);
				lerectanglethumbnails.DecelerationRatio = 1;
				lesplittervideo.Visibility = Visibility.Visible;
				
				// A new BeginAnimation replaces any animation already running on the property.
				// Each call therefore restarts from its own From value.
				BeginAnimation(AnimatableGridHeightProperty2, lerectanglethumbnails);


			}

			else
			{

				DoubleAnimation lerectanglethumbnails = new DoubleAnimation();
				lerectanglethumbnails.From = 1;
				lerectanglethumbnails.To = 0;
				lerectanglethumbnails.Duration = new TimeSpan(0, 0, 0, 1, 0);
				// This eases in toward 0, mirroring the decelerating show animation. The splitter
				// is collapsed before the row finishes shrinking.
				lerectanglethumbnails.AccelerationRatio = 1;
				lesplittervideo.Visibility = Visibility.Collapsed;
				BeginAnimation(AnimatableGridHeightProperty2, lerectanglethumbnails);
			}
		}

		/// <summary>
		/// gere l'evenement du double click sur la fenetre 3d d'affichage du w-inshoe
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Graph3Dcontent_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (e.ClickCount == 2)
			{
			}
		}


	}
}
