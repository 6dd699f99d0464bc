/*
 * Carries one service notice for display, built from an API DTO, from explicit field values, or as
 * a fallback error notice.
 */
using System;
using PELVARA.Api.DTO;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Portable.Models
{
	public class ServiceInformationModel
	{
		public int Id { get; set; }

		public string Text { get; set; }

		public int? Priority { get; set; }

		public string Title { get; set; }

		public string Link { get; set; }

		public string LinkText { get; set; }

		public DateTime? Expires { get; set; }

		/// <summary>
		/// Forwards each DTO field to the field constructor; a null serviceInfo throws
		/// NullReferenceException.
		/// </summary>
		public ServiceInformationModel(ServiceInformationV5 serviceInfo) : this(serviceInfo.Id, serviceInfo.Text, serviceInfo.Priority, serviceInfo.Title, serviceInfo.Link, serviceInfo.LinkText, serviceInfo.Expires) { }

        public ServiceInformationModel(int id, string text, int? priority, string title, string link, string linkText, DateTime? expires)
		{
			Id = id;
			Text = text;
			Priority = priority;
			Title = title;
			Link = link;
			LinkText = linkText;
			Expires = expires;
		}

		/// <summary>
		/// Fallback notice: shows the fetch-failed text and expires one minute after the adjusted
		/// current UTC time, leaving Id 0 and the other fields null.
		/// </summary>
		public ServiceInformationModel()
		{
            Text = Strings.errorServiceInformationFetchFailed;
            Expires = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.AddMinutes(1.0);
		}
	}
}
