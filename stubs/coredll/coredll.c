/*
 * Stand-in for coredll.dll, the Windows CE system library: only GradientFill and AlphaBlend,
 * the two calls that Microsoft.Drawing makes, drawn with libgdiplus's flat GDI+ API. Mono
 * loads it as libcoredll.so for DllImport("coredll.dll").
 *
 * Under Mono an HDC from Graphics.GetHdc() is the libgdiplus Graphics itself, held busy until
 * it is released; each call releases it, draws and takes it again, so that the caller's
 * ReleaseHdc still holds.
 */
#include <stdint.h>

typedef void GpGraphics;
typedef void GpBrush;
typedef void GpImage;
typedef void GpImageAttributes;
typedef struct { int X, Y, Width, Height; } GpRect;
typedef struct { int X, Y; } GpPoint;
typedef struct { float m[5][5]; } ColorMatrix;

extern int GdipGetDC(GpGraphics *graphics, void **hdc);
extern int GdipReleaseDC(GpGraphics *graphics, void *hdc);
extern int GdipCreateLineBrushI(const GpPoint *point1, const GpPoint *point2, uint32_t color1,
                                uint32_t color2, int wrapMode, GpBrush **brush);
extern int GdipFillRectangleI(GpGraphics *graphics, GpBrush *brush, int x, int y, int w, int h);
extern int GdipDeleteBrush(GpBrush *brush);
extern int GdipCreateImageAttributes(GpImageAttributes **attributes);
extern int GdipSetImageAttributesColorMatrix(GpImageAttributes *attributes, int type, int enable,
                                             const ColorMatrix *colorMatrix,
                                             const ColorMatrix *grayMatrix, int flags);
extern int GdipDisposeImageAttributes(GpImageAttributes *attributes);
extern int GdipDrawImageRectRectI(GpGraphics *graphics, GpImage *image,
                                  int dstx, int dsty, int dstwidth, int dstheight,
                                  int srcx, int srcy, int srcwidth, int srcheight,
                                  int srcUnit, GpImageAttributes *attributes,
                                  void *callback, void *callbackData);

/* Where Debian's libgdiplus 6.1 keeps the image of a Graphics made by Graphics.FromImage. */
#define GRAPHICS_IMAGE_OFFSET 88
#define UNIT_PIXEL 2

typedef struct { int32_t x, y; uint16_t Red, Green, Blue, Alpha; } TRIVERTEX;
typedef struct { uint32_t UpperLeft, LowerRight; } GRADIENT_RECT;
typedef struct { uint8_t BlendOp, BlendFlags, SourceConstantAlpha, AlphaFormat; } BLENDFUNCTION;

static uint32_t vertex_argb(const TRIVERTEX *v)
{
    return 0xFF000000u | ((uint32_t)(v->Red >> 8) << 16) | ((uint32_t)(v->Green >> 8) << 8)
           | (uint32_t)(v->Blue >> 8);
}

/* Mode 0 varies the colour left to right, mode 1 top to bottom. Returns nonzero on success. */
int GradientFill(void *hdc, const TRIVERTEX *vertices, uint32_t vertexCount,
                 const GRADIENT_RECT *mesh, uint32_t meshCount, uint32_t mode)
{
    int ok = mode <= 1;
    GdipReleaseDC(hdc, hdc);
    for (uint32_t i = 0; ok && i < meshCount; i++)
    {
        if (mesh[i].UpperLeft >= vertexCount || mesh[i].LowerRight >= vertexCount)
        {
            ok = 0;
            break;
        }
        const TRIVERTEX *a = &vertices[mesh[i].UpperLeft];
        const TRIVERTEX *b = &vertices[mesh[i].LowerRight];
        GpRect rect = { a->x, a->y, b->x - a->x, b->y - a->y };
        GpBrush *brush = 0;
        if (rect.Width <= 0 || rect.Height <= 0)
            continue;
        /* The brush runs along the fill direction alone, from the upper-left vertex's colour to
           the lower-right's, whatever the rectangle's other side. */
        GpPoint start = { rect.X, rect.Y };
        GpPoint end = { mode == 0 ? b->x : rect.X, mode == 1 ? b->y : rect.Y };
        ok = GdipCreateLineBrushI(&start, &end, vertex_argb(a), vertex_argb(b), 0, &brush) == 0
             && GdipFillRectangleI(hdc, brush, rect.X, rect.Y, rect.Width, rect.Height) == 0;
        if (brush)
            GdipDeleteBrush(brush);
    }
    void *again;
    GdipGetDC(hdc, &again);
    return ok;
}

/* Draws the source's image onto the destination rectangle, its alpha scaled by
   SourceConstantAlpha / 255. */
int AlphaBlend(void *hdcDest, int xDest, int yDest, int cxDest, int cyDest,
               void *hdcSrc, int xSrc, int ySrc, int cxSrc, int cySrc, BLENDFUNCTION blend)
{
    GpImage *image = *(GpImage **)((char *)hdcSrc + GRAPHICS_IMAGE_OFFSET);
    GpImageAttributes *attributes = 0;
    ColorMatrix matrix = { { { 0 } } };
    int ok;

    for (int i = 0; i < 5; i++)
        matrix.m[i][i] = 1.0f;
    matrix.m[3][3] = blend.SourceConstantAlpha / 255.0f;

    GdipReleaseDC(hdcDest, hdcDest);
    ok = image != 0
         && GdipCreateImageAttributes(&attributes) == 0
         && GdipSetImageAttributesColorMatrix(attributes, 0, 1, &matrix, 0, 0) == 0
         && GdipDrawImageRectRectI(hdcDest, image, xDest, yDest, cxDest, cyDest,
                                   xSrc, ySrc, cxSrc, cySrc, UNIT_PIXEL, attributes, 0, 0) == 0;
    if (attributes)
        GdipDisposeImageAttributes(attributes);
    void *again;
    GdipGetDC(hdcDest, &again);
    return ok;
}
