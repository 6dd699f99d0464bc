/*
 * A clickable frame that shows a title and a smaller subtext, both read from XML attributes when
 * it is built and replaceable later through Text and SubText. The constructor reads the
 * attributes, inflates its layout into itself and copies the stored strings into the two inflated
 * text views. After that, each setter updates its field and its view together.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
	public class ArrivalDepartureButton : FrameLayout
	{
		private string _text;
		private string _subText;

		private TextView _titleView;
		private TextView _subTextView;

		public ArrivalDepartureButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			// Values are read by fixed index from this styleable array: index 3 feeds the title
			// and index 2 the subtext. If an attribute is absent, its string stays null.
			Android.Content.Res.TypedArray a = context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.SplitButton, 0, 0);
			try
			{
				_text = a.GetString(3);
				_subText = a.GetString(2);
			}
			finally
			{
				a.Recycle();
			}

			Clickable = true;

			var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			inflater.Inflate(Resource.Layout.ArrivalDepartureButton, this, true);

			_titleView = FindViewById<TextView>(Resource.Id.ArrivalDeparturebutton_title);
			_subTextView = FindViewById<TextView>(Resource.Id.ArrivalDepartureButton_subtext);

			_titleView.Text = _text;
			_subTextView.Text = _subText;
		}

		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				_text = value;
				_titleView.Text = _text;
			}
		}

		public string SubText
		{
			get
			{
				return _subText;
			}
			set
			{
				_subText = value;
				_subTextView.Text = _subText;
			}
		}
	}
}
