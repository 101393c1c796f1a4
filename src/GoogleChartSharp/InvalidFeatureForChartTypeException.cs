using System;

namespace GoogleChartSharp
{
	///<summary>Represents an exception that occurs when an inappropriate feature is used
	///with a certain chart type.</summary>
	///
	public class InvalidFeatureForChartTypeException : System.Exception {
		///<summary>Initializes a new instance of this class.</summary>
		///
		public InvalidFeatureForChartTypeException() {
		}
	}
}
