/*
 * QR codes of the launcher's pairing text (Dev QRString): _textToEncode holds the text, QREncode
 * draws its code into a Texture2D with the ZXing.Net encoder.
 */
using UnityEngine;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

public class QRcodeManager
{
	public static string _textToEncode = string.Empty;

	public static Texture2D QREncode(string text, int width, int height)
	{
		BitMatrix matrix = new QRCodeWriter().encode(text, BarcodeFormat.QR_CODE, width, height);
		Texture2D texture = new Texture2D(matrix.Width, matrix.Height);
		// The matrix counts rows from the top, the texture from the bottom.
		for(int y = 0; y < matrix.Height; y++)
		{
			for(int x = 0; x < matrix.Width; x++)
			{
				texture.SetPixel(x, matrix.Height - 1 - y, matrix[x, y] ? Color.black : Color.white);
			}
		}
		texture.Apply();
		return texture;
	}
}
