/*
 * Mirrors the native row selectors with identical numeric values, so casting between them keeps
 * the row.
 */
namespace Matchlock.Dnml
{
	public enum matrix44_row_type
	{
		x_axis = ml.matrix44.row.type.x_axis,
		y_axis = ml.matrix44.row.type.y_axis,
		z_axis = ml.matrix44.row.type.z_axis,
		translate = ml.matrix44.row.type.translate
	}
}
