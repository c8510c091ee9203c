using System.Collections.Generic;

namespace FenleNix.Platform.Models
{
	/// <summary>
	/// Sent to create or edit a template: the template and its default labels.
	/// </summary>
	public class CreateEditTemplateModel
	{
		/// <summary>
		/// The template.
		/// </summary>
		public RecordTemplateModel TemplateMdl { get; set; }
		/// <summary>
		/// The template's default labels.
		/// </summary>
		public List<RecordLabelModel> TemplateLabels { get; set; }
	}
}
