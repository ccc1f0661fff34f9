/*
 * Contract for writing an image file into a PDF file at a destination path.
 */
using System;

namespace Jalsazo
{
	interface IConvertService
	{
		void imgToPdf(String source, String destiny);
	}
}
