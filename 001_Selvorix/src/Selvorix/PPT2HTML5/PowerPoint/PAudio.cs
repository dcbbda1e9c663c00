/*
 * Wraps one audio reference name, which XmlSerializer writes as the name attribute of its element.
 */
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using PptBulletText;

namespace Selvorix.PPT2HTML5.PowerPoint
{
	public class PAudio
	{
		private string name;

		[XmlAttribute("name")]
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.name = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PAudio(string name)
		{
			Name = name;
		}

		/// <summary>
		/// The parameterless constructor lets XmlSerializer create instances; Name then stays null
		/// until it is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PAudio()
		{
		}
	}
}
