// Replacement for the NodeCanvas plug-in (older API): the editor attributes in namespace NodeCanvas (they only label tasks).
namespace NodeCanvas
{
	public class CategoryAttribute : ParadoxNotion.Design.CategoryAttribute
	{
		public CategoryAttribute(string category) : base(category) { }
	}
}
