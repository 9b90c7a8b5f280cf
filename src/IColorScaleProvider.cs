/*
 * Exposes a ColorScale through a getter method and a setter overload.
 */
using telmeren.Drawing;

internal interface IColorScaleProvider
{
    ColorScale ColorScale();
    void ColorScale(ColorScale value);
}
