using System.Collections.Generic;
using System.Linq;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidX.ViewPager2.Adapter;
using PELVARA.App.Droid.Fragments;
using PELVARA.App.Portable.Helpers.IntroSlide;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;

namespace PELVARA.App.Droid.Adapters.Intro
{
	public class SlideFragmentAdapter : FragmentStateAdapter
	{
		// Each slide is kept as a way to make its fragment, since the pager asks for a new one
		// whenever it recreates a page.
		private readonly List<System.Func<Fragment>> _slides = new List<System.Func<Fragment>>();

		public SlideFragmentAdapter(FragmentManager fm, Lifecycle lifecycle, int lastBuildVersionStarted) : base(fm, lifecycle)
		{
			// Zero or below, including the -1 default when the extra is missing, counts as a first
			// install and shows every slide.
			if (lastBuildVersionStarted <= 0) // New User
			{
				IntroSlides.NewUserSlides.ForEach(x => _slides.Add(() => new IntroSlideFragment(x.ImageName.Drawable(), x.Title.GetString(), x.Text.GetString())));
			}
			else // Available upgrade users
			{
				// Only slides added after the last started build are shown, so an upgrade from the
				// newest build gives zero slides.
				IntroSlides.PreviousUserSlides.Where(s => s.AddedInBuild > lastBuildVersionStarted).ToList()
						   .ForEach(x => _slides.Add(() => new IntroSlideFragment(x.ImageName.Drawable(), x.Title.GetString(), x.Text.GetString())));
			}
		}

		public override Fragment CreateFragment(int position)
		{
			// Returns a new instance each time.
			return _slides[position]();
		}

		public override int ItemCount => _slides.Count;
	}
}
