/*
 * Lists the three ways a variable can be bound: data selection, user input or property change.
 */
namespace Syncfusion.Dashboard.Core.Variable
{
	public enum VariableBindingType
	{
		DataSelect,
		UserInput,
		PropertyChange
    }
}
