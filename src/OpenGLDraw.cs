/*
 * Draws a tiled, textured image into a centred orthographic 2D view. It can add a thin frame
 * around the image, a thick frame inset over it, and an animated selection rectangle. It also
 * manages the OpenGL texture objects behind the tiles. UploadTexture replaces all texture objects
 * with one per (u, v) tile of a TexImg and records how long that took. SetOrthoViewport builds
 * projection and modelview from the shared scaleXY, transX, transY and rotateZ arrays, and the
 * draw methods work in that model space, where DrawTexObjectsQuads clips a texture rectangle
 * against each tile and draws one quad per overlapping tile. The drawing methods read uTile, vTile
 * and texObjArrayTile, which UploadTexture assigns.
 */
using System;
using System.Drawing;
using System.Diagnostics;

namespace ModernView {

  public class OpenGLDraw : OpenGLBase {
    /// <summary>
    /// Index constants into the one- and two-element transform arrays below, so TRANS, X_SCALE and
    /// ROTATE all equal 0.
    /// </summary>
    public const int TRANS = 0, X_SCALE = 0, Y_SCALE = 1, ROTATE = 0;
    /// <summary>
    /// Indices into selectRect.animChange: mod values are grey multipliers and add values are grey
    /// offsets for the image and for the selection image.
    /// </summary>
    public const int IMAGE_MOD = 0, IMAGE_ADD = 1, SELECT_MOD = 2, SELECT_ADD = 3;
    /// <summary>
    /// Indices into selectRect.animFrameChange, the RGB fill of the selection background.
    /// </summary>
    public const int FRAME_RED = 0, FRAME_GREEN = 1, FRAME_BLUE = 2;

    /// <summary>
    /// Modelview scale; frame widths are divided by it so a frame keeps its pixel width at any
    /// zoom.
    /// </summary>
    protected double[] scaleXY = new double[2]; // scale x,y
    protected double[] transX = new double[1], transY = new double[1]; // translation
    protected double[] rotateZ = new double[1];

    protected SelectRectStruct selectRect;
    /// <summary>
    /// Selection state: vRect is where to draw in model space, tRect is the normalized texture
    /// range shown inside it, and the flags gate the three selection drawing steps.
    /// </summary>
    protected struct SelectRectStruct {
      public bool lineFrameRender, animFrameRender, animRender;
      public double[] animChange, animFrameChange;
      public Rect2D vRect, tRect;
    }

    /// <summary>
    /// Corners may come in either order; DrawFrame and ClipTextureVertex sort or swap them before
    /// use.
    /// </summary>
    protected struct Rect2D {
      public double x1, x2, y1, y2;
    }

    /// <summary>
    /// vImage is rebuilt on every DrawCurrentImage call, while tImage stays fixed at 0..1, the
    /// whole texture.
    /// </summary>
    private Rect2D vImage, tImage; // image 2d rectangle with vertex drawing and texture drawing
    /// <summary>
    /// Scratch rectangles that DrawFrame overwrites on each call.
    /// </summary>
    private Rect2D left, right, top, bottom; // for rendering frame

    private bool renderFrameAroundImage = false;
    /// <summary>
    /// Width in screen pixels of a frame drawn inside the image edges; ignored while
    /// renderFrameAroundImage is true.
    /// </summary>
    private int thickFrameOverImage = 0; // 0 no thick frame
    protected double frameR, frameG, frameB;

    protected double selectBackR, selectBackG, selectBackB;
    protected double selectFrameR, selectFrameG, selectFrameB;

    protected double clearR, clearG, clearB;
    private Color backColor;

    public OpenGLDraw() {
      // SELECT_RECT
      selectRect.lineFrameRender = true;
      selectRect.animFrameRender = false;
      selectRect.animRender = false;
      selectRect.animChange = new double[4];
      selectRect.animFrameChange = new double[3];

      // IMAGE
      vImage = new Rect2D();
      tImage = new Rect2D();
      tImage.x1 = tImage.y1 = 0;
      tImage.x2 = tImage.y2 = 1;

      // for rendering frame around image
      left = new Rect2D();
      right = new Rect2D();
      top = new Rect2D();
      bottom = new Rect2D();
    }

    //--------------------------------------------------------------------------
    // IMAGE SHADER

    private double texLodBias = 0;
    private bool texIsMipMap = false;
    private bool texMagFilter = true;
    private long uploadTime;
    public TileDim uTile;
    public TileDim vTile;
    // array of opengl texture objects
    private uint[] texObjArray;
    // two dimensional array of opengl texture objects
    private uint[,] texObjArrayTile;
    private Stopwatch stopWatch = new Stopwatch();

    //--------------------------------------------------------------------------
    // DRAW CURRENT IMAGE

    public bool RenderFrameAroundImage {
      set { renderFrameAroundImage = value; }
    }

    public int ThickFrameOverImage {
      set { thickFrameOverImage = value; }
    }

    /// <summary>
    /// Draws the image as a Width x Height rectangle centred on the origin. For example, 640x480
    /// gives x from -320 to 320 and y from -240 to 240 before the modelview scale. With GL_MODULATE
    /// and GL_COLOR_SUM each texel becomes tex*mod + add, so mod 1 and add 0 leaves the texture
    /// unchanged.
    /// </summary>
    protected void DrawCurrentImage() {
      double width = Width;
      double height = Height;
      if ((width < 1) || (height < 1)) { return; }

      vImage.x1 = -width * 0.5;
      vImage.y1 = -height * 0.5;
      vImage.x2 = width * 0.5;
      vImage.y2 = height * 0.5;

      OpenGL.gl.DepthFunc(GL.GL_LESS); // write image over background
      //----------
      // draw image
      OpenGL.gl.Enable(GL.GL_COLOR_SUM);
      double add = selectRect.animChange[IMAGE_ADD];
      OpenGL.gl.SecondaryColor3d(add, add, add);
      double mod = selectRect.animChange[IMAGE_MOD];
      OpenGL.gl.Color3d(mod, mod, mod);

      OpenGL.gl.TexEnvf(GL.GL_TEXTURE_ENV, GL.GL_TEXTURE_ENV_MODE, GL.GL_MODULATE);
      OpenGL.gl.Enable(GL.GL_TEXTURE_2D);
      OpenGL.gl.Enable(GL.GL_BLEND);
      OpenGL.gl.BlendFunc(GL.GL_SRC_ALPHA, GL.GL_ONE_MINUS_SRC_ALPHA);
      DrawTexObjectsQuads(vImage, tImage);
      OpenGL.gl.Disable(GL.GL_BLEND);
      OpenGL.gl.Disable(GL.GL_COLOR_SUM);

      //----------
      // draw frame
      if (renderFrameAroundImage || thickFrameOverImage != 0) {
        OpenGL.gl.Disable(GL.GL_TEXTURE_2D);
        OpenGL.gl.Color3d(frameR, frameG, frameB);
        OpenGL.gl.DepthFunc(GL.GL_ALWAYS); // write frame over image
        // A frame around the image is always 1 pixel wide; only the inset frame uses
        // thickFrameOverImage.
        double lineWidth = renderFrameAroundImage ? 1 : thickFrameOverImage;
        if (renderFrameAroundImage) {
          DrawFrame(vImage, lineWidth);
        } else {
          // Shrinks the rectangle by the line width in model units; DrawFrame then grows outward
          // by the same amount, so the thick frame lies exactly inside the image. For example,
          // width 4 at scale 2 gives dx 2 units, which is 4 screen pixels.
          double dx = lineWidth / scaleXY[X_SCALE]; 
          double dy = lineWidth / scaleXY[Y_SCALE];
          Rect2D tmp = vImage;
          if (tmp.x1 > tmp.x2) { double a = tmp.x1; tmp.x1 = tmp.x2; tmp.x2 = a; }
          if (tmp.y1 > tmp.y2) { double a = tmp.y1; tmp.y1 = tmp.y2; tmp.y2 = a; }
          tmp.x1 = tmp.x1 + dx; tmp.x2 = tmp.x2 - dx;
          tmp.y1 = tmp.y1 + dy; tmp.y2 = tmp.y2 - dy;
          DrawFrame(tmp, lineWidth);
        }
      }
    }

    /// <summary>
    /// Draws the tRect part of the tiles into vRect with the SELECT_MOD and SELECT_ADD intensities.
    /// GL_ALWAYS puts it over the image regardless of depth.
    /// </summary>
    protected void DrawSelectRectImage() {
      if (!selectRect.animRender) { return; }
      int width = Width;
      int height = Height;
      if ((width < 1) || (height < 1)) { return; }

      OpenGL.gl.DepthFunc(GL.GL_ALWAYS); // write image over background
      //----------
      // draw select rect image
      Rect2D vRect = selectRect.vRect;
      Rect2D tRect = selectRect.tRect;

      OpenGL.gl.Enable(GL.GL_COLOR_SUM);
      double add = selectRect.animChange[SELECT_ADD];
      OpenGL.gl.SecondaryColor3d(add, add, add);
      double mod = selectRect.animChange[SELECT_MOD];
      OpenGL.gl.Color3d(mod, mod, mod);

      OpenGL.gl.TexEnvf(GL.GL_TEXTURE_ENV, GL.GL_TEXTURE_ENV_MODE, GL.GL_MODULATE);
      OpenGL.gl.Enable(GL.GL_TEXTURE_2D);
      OpenGL.gl.Enable(GL.GL_BLEND);
      OpenGL.gl.BlendFunc(GL.GL_SRC_ALPHA, GL.GL_ONE_MINUS_SRC_ALPHA);
      //----------
      DrawTexObjectsQuads(vRect, tRect);
      //----------
      OpenGL.gl.Disable(GL.GL_BLEND);
      OpenGL.gl.Disable(GL.GL_COLOR_SUM);
    }

    /// <summary>
    /// Fills vRect with the animFrameChange colour and then, if lineFrameRender is set, outlines it
    /// with a 1-pixel frame in the colours from ComputeSelectRectColor.
    /// </summary>
    protected void DrawSelectRectBackground() {
      if (!selectRect.animFrameRender) { return; }
      int width = Width;
      int height = Height;
      if ((width < 1) || (height < 1)) { return; }

      OpenGL.gl.DepthFunc(GL.GL_LESS);
      //----------
      // draw select rect background
      OpenGL.gl.Disable(GL.GL_TEXTURE_2D);
      OpenGL.gl.Color3d( // background
        selectRect.animFrameChange[FRAME_RED],
        selectRect.animFrameChange[FRAME_GREEN],
        selectRect.animFrameChange[FRAME_BLUE]);
      DrawQuad(selectRect.vRect);
      //----------
      // draw select rect frame
      if (selectRect.lineFrameRender) {
        OpenGL.gl.DepthFunc(GL.GL_ALWAYS); // write frame over other frames
        OpenGL.gl.Color3d(selectFrameR, selectFrameG, selectFrameB); // frame
        DrawFrame(selectRect.vRect, 1);
      }
    }

    /// <summary>
    /// Draws four quads, each lineWidth pixels thick, just outside rect. Left and right span the
    /// full height plus the corners, and top and bottom span the full width plus the corners. For
    /// example, rect 0..100 by 0..50 at width 1 and scale 1 gives left x -1..0, y -1..51, and top y
    /// -1..0, x -1..101. Rect2D is a struct, so the swaps do not reach the caller.
    /// </summary>
    protected void DrawFrame(Rect2D rect, double lineWidth) {
      if (rect.x1 > rect.x2) { double a = rect.x1; rect.x1 = rect.x2; rect.x2 = a; }
      if (rect.y1 > rect.y2) { double a = rect.y1; rect.y1 = rect.y2; rect.y2 = a; }
      double dx = lineWidth / scaleXY[X_SCALE];
      double dy = lineWidth / scaleXY[Y_SCALE];
      left.x1 = rect.x1 - dx;
      left.x2 = rect.x1;
      left.y1 = rect.y1 - dy;
      left.y2 = rect.y2 + dy;

      right.x1 = rect.x2;
      right.x2 = rect.x2 + dx;
      right.y1 = rect.y1 - dy;
      right.y2 = rect.y2 + dy;

      top.y1 = rect.y1 - dy;
      top.y2 = rect.y1;
      top.x1 = rect.x1 - dx;
      top.x2 = rect.x2 + dx;

      bottom.y1 = rect.y2;
      bottom.y2 = rect.y2 + dy;
      bottom.x1 = rect.x1 - dx;
      bottom.x2 = rect.x2 + dx;

      DrawQuad(left);
      DrawQuad(right);
      DrawQuad(top);
      DrawQuad(bottom);
    }

    /// <summary>
    /// Emits one immediate-mode quad going around the corners in order, with no texture
    /// coordinates.
    /// </summary>
    private void DrawQuad(Rect2D rect) {
      // DRAW QUAD
      OpenGL.gl.Begin(GL.GL_QUADS);
      OpenGL.gl.Vertex2d(rect.x1, rect.y1);
      OpenGL.gl.Vertex2d(rect.x1, rect.y2);
      OpenGL.gl.Vertex2d(rect.x2, rect.y2);
      OpenGL.gl.Vertex2d(rect.x2, rect.y1);
      OpenGL.gl.End();
    }

    /// <summary>
    /// Maps one model unit to one pixel with the origin at the viewport centre. Near 1 and far 10
    /// bracket the camera shift of -5, so geometry at z 0 is inside the depth range.
    /// </summary>
    protected void SetOrthoViewport() {
      double width = Width;
      double height = Height;
      if ((width < 1) || (height < 1)) { return; }

      OpenGL.gl.Viewport(0, 0, Width, Height);

      // set projection
      OpenGL.gl.MatrixMode(GL.GL_PROJECTION);
      OpenGL.gl.LoadIdentity();
      OpenGL.gl.Ortho(
        -width * 0.5, width * 0.5, 
        -height * 0.5, height * 0.5, 
        1.0, 10.0);

      // switch to modelview matrix
      OpenGL.gl.MatrixMode(GL.GL_MODELVIEW);
      OpenGL.gl.LoadIdentity();

      // set camera
      OpenGL.gl.Translated(0, 0, -5.0);

      // flip image
      OpenGL.gl.Scaled(1, -1, 1);
      OpenGL.gl.Rotated(rotateZ[ROTATE] % 360, 0, 0, 1);
      OpenGL.gl.Translated(transX[TRANS], transY[TRANS], 0);
      OpenGL.gl.Scaled(scaleXY[X_SCALE], scaleXY[Y_SCALE], 1);
    }

    /// <summary>
    /// Converts 0..255 channels to the 0..1 range used by Color3d.
    /// </summary>
    public void SetFrameColor(Color frameColor) {
      frameR = frameColor.R / 255.0f;
      frameG = frameColor.G / 255.0f;
      frameB = frameColor.B / 255.0f;
    }

    /// <summary>
    /// Background brightness above 0.35 darkens the selection fill by 0.18 and gives a black frame;
    /// otherwise it lightens the fill and gives a white frame. For example, grey 200 has brightness
    /// about 0.78, so the fill is 0.784-0.18=0.604 per channel and the frame is 0. The sums are not
    /// clamped here, so pure red gives G and B of -0.18.
    /// </summary>
    public void ComputeSelectRectColor(Color backColor) {
      float brightness = backColor.GetBrightness();
      float bright = (brightness > 0.35f) ? -0.18f : 0.18f;
      float frame = (brightness > 0.35f) ? 0.00f : 1.00f;

      selectBackR = backColor.R / 255.0f + bright;
      selectBackG = backColor.G / 255.0f + bright;
      selectBackB = backColor.B / 255.0f + bright;
      selectFrameR = frame;
      selectFrameG = frame;
      selectFrameB = frame;
    }

    /// <summary>
    /// Also refreshes the selection colours, and clears with alpha 0.
    /// </summary>
    public void SetBackground(Color backColor) {
      this.backColor = backColor;
      ComputeSelectRectColor(backColor);
      clearR = backColor.R / 255.0f;
      clearG = backColor.G / 255.0f;
      clearB = backColor.B / 255.0f;
      OpenGL.gl.ClearColor((float)clearR, (float)clearG, (float)clearB, 0.0f);
    }

    protected double TexLodBias {
      get { return texLodBias; }
      set { texLodBias = value; }
    }
    
    protected bool TexMagFilter {
      get { return texMagFilter; }
      set { texMagFilter = value; }
    }

    protected bool TexIsMipMap {
      get { return texIsMipMap; }
      set { texIsMipMap = value; }
    }

    /// <summary>
    /// Milliseconds the last UploadTexture took, including deleting old textures; 0 before any
    /// upload.
    /// </summary>
    public long UploadTime {
      get { return uploadTime; }
    }

    /// <summary>
    /// Clips one axis of a texture span to a tile's normalized borders. It returns whether they
    /// overlap and gives the matching vertex span and tile-local texture coordinates. Example: span
    /// 0..1, vertex -500..500, borders 0..0.512, offset 0, scale 1000/512 gives vertex -500..12 and
    /// texture 0..1. Outputs are filled even when it returns false.
    /// </summary>
    private bool ClipTextureVertex(
      double texCrd1, double texCrd2, double vertexCrd1, double vertexCrd2,
      double texBorder1, double texBorder2, double texOffsetMin, double texScale, 
      out double texClip1, out double texClip2, out double vertexClip1, out double vertexClip2
    ) {
      double temp;
      bool swap = false;
      if (texCrd1 > texCrd2) { // normalize
        swap = true;
        temp = texCrd1; texCrd1 = texCrd2; texCrd2 = temp;
        temp = vertexCrd1; vertexCrd1 = vertexCrd2; vertexCrd2 = temp;
      }

      // texture normalized coordinates
      double t1 = Math.Max(texCrd1, texBorder1);
      double t2 = Math.Min(texCrd2, texBorder2);
      bool over = (t1 < t2); // does it cover the tile

      double inWidth = 1.0 / (texCrd2 - texCrd1);
      double c1 = (t1 - texCrd1) * inWidth;
      double c2 = (t2 - texCrd1) * inWidth;

      double wh = vertexCrd2 - vertexCrd1;
      vertexClip1 = vertexCrd1 + c1 * wh;
      vertexClip2 = vertexCrd2 - (1.0 - c2) * wh;

      // texture pixel coordinates
      texClip1 = (t1 - texOffsetMin) * texScale;
      texClip2 = (t2 - texOffsetMin) * texScale;

      // Restores the caller's orientation so a reversed span still maps mirrored.
      if (swap) {
        temp = texClip1; texClip1 = texClip2; texClip2 = temp;
        temp = vertexClip1; vertexClip1 = vertexClip2; vertexClip2 = temp;
      }
      return over;
    }

    /// <summary>
    /// Walks tiles column by column and, for each column overlapping in x, each row overlapping in
    /// y. It binds that tile's texture and draws its clipped quad.
    /// </summary>
    private void DrawTexObjectsQuads(Rect2D vertex, Rect2D texCoord) {
      // crop necessary texture visible part
      bool over;
      double tx1, tx2, ty1, ty2; // texture coordinates
      double vx1, vx2, vy1, vy2; // vertex coordinates
      Rect2D videoRect = vertex;
      Rect2D texRect = texCoord;

      // select texScaleXOffs ... texScaleYOffs value
      // for texture interpolation problem reduction
      int rotate = ((int)rotateZ[ROTATE]) % 360;
      double texScaleXOffs;
      double texScaleYOffs;
      if (rotate == 0) {
        texScaleXOffs = 0.00003; texScaleYOffs = -0.00003;
      } else if (rotate == 90) {
        texScaleXOffs = -0.00003; texScaleYOffs = -0.00003;
      } else if (rotate == 180) {
        texScaleXOffs = -0.00003; texScaleYOffs = 0.00003;
      } else {
        texScaleXOffs = 0.00003; texScaleYOffs = 0.00003;
      }

      for (int u = 0; u < uTile.tileCount; u++) {
        // texScale converts image-normalized coordinates to the tile's own 0..1 range.
        // switchBorderNorm needs tileCount+1 entries because u+1 is read.
        double texScaleX = (double)uTile.bmpSize / (double)uTile.tileSize[u];
        texScaleX += texScaleXOffs;
        over = ClipTextureVertex(
          texRect.x1, texRect.x2, videoRect.x1, videoRect.x2,
          uTile.switchBorderNorm[u], uTile.switchBorderNorm[u + 1], uTile.offsetBorderNorm[u], texScaleX,
          out tx1, out tx2, out vx1, out vx2);
        // if texture over videoRect
        if (over) {
          for (int v = 0; v < vTile.tileCount; v++) {
            double texScaleY = (double)vTile.bmpSize / (double)vTile.tileSize[v];
            texScaleY += texScaleYOffs;
            over = ClipTextureVertex(
              texRect.y1, texRect.y2, videoRect.y1, videoRect.y2,
              vTile.switchBorderNorm[v], vTile.switchBorderNorm[v + 1], vTile.offsetBorderNorm[v], texScaleY,
              out ty1, out ty2, out vy1, out vy2);
            // if texture over videoRect
            if (over) {
              OpenGL.gl.BindTexture(GL.GL_TEXTURE_2D, texObjArrayTile[u, v]);
              OpenGL.gl.Begin(GL.GL_QUADS);
              OpenGL.gl.TexCoord2d(tx1, ty1); OpenGL.gl.Vertex2d(vx1, vy1);
              OpenGL.gl.TexCoord2d(tx1, ty2); OpenGL.gl.Vertex2d(vx1, vy2);
              OpenGL.gl.TexCoord2d(tx2, ty2); OpenGL.gl.Vertex2d(vx2, vy2);
              OpenGL.gl.TexCoord2d(tx2, ty1); OpenGL.gl.Vertex2d(vx2, vy1);
              OpenGL.gl.End();
            }
          }
        }
      }
    }

    /// <summary>
    /// Counts halvings down to 1, which is floor(log2) for positive input; 512 gives 9, and 1, 0 or
    /// negative input gives 0.
    /// </summary>
    private int GetLod(int pow2Size) {
      int bitCount = 0;
      while (pow2Size > 1) { pow2Size >>= 1; bitCount++; }
      return bitCount;
    }

    /// <summary>
    /// Sets filtering on whichever texture is currently bound. Clamp to edge stops a tile from
    /// sampling its opposite edge at seams.
    /// </summary>
    protected void SetOneTextureFilter() {
      OpenGL.gl.Enable(GL.GL_TEXTURE_2D);
      OpenGL.gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_WRAP_S, GL.GL_CLAMP_TO_EDGE);
      OpenGL.gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_WRAP_T, GL.GL_CLAMP_TO_EDGE);
      // magnification filter function
      if (TexMagFilter) {
        OpenGL.gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MAG_FILTER, GL.GL_LINEAR);
      } else {
        OpenGL.gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MAG_FILTER, GL.GL_NEAREST);
      }
      // minification filter function
      if (TexIsMipMap) {
        OpenGL.gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MIN_FILTER, GL.GL_LINEAR_MIPMAP_LINEAR);
        // Automatic mipmap generation applies to image data uploaded afterwards, which is why
        // UploadTexture calls this before glTexImage2D.
        OpenGL.gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_GENERATE_MIPMAP, GL.GL_TRUE);
        // The bias is negated, so a positive TexLodBias picks finer mip levels. It is a texture
        // environment setting, not stored in the bound texture object.
        OpenGL.gl.TexEnvf(GL.GL_TEXTURE_FILTER_CONTROL, GL.GL_TEXTURE_LOD_BIAS, -(float)(texLodBias));
      } else {
        OpenGL.gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MIN_FILTER, GL.GL_LINEAR);
        OpenGL.gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_GENERATE_MIPMAP, GL.GL_FALSE);
      }
    }

    /// <summary>
    /// Deletes any previous texture objects, allocates one per tile and gives animated images
    /// priority 0 and others 1. It then binds, configures and uploads each tile from that tile's
    /// own column width and row height.
    /// </summary>
    public void UploadTexture(TexImg newImgDraw) {
      stopWatch.Reset();
      stopWatch.Start();

      if (texObjArray != null) {
        // delete opengl texture objects
        OpenGL.gl.DeleteTextures(texObjArray.Length, texObjArray);
        texObjArray = null;
        texObjArrayTile = null;
      }

      uTile = newImgDraw.uTile;
      vTile = newImgDraw.vTile;
      texObjArray = new uint[uTile.tileCount * vTile.tileCount];
      texObjArrayTile = new uint[uTile.tileCount, vTile.tileCount];

      // generate texture objects texObjArray.Length
      // allocate texture objects
      OpenGL.gl.GenTextures(texObjArray.Length, texObjArray);

      // set texture priorities
      float[] texPrior = new float[texObjArray.Length];
      float texPriority = (float) (newImgDraw.IsAnimated ? 0 : 1);
      for (int i = 0; i < texPrior.Length; i++) { texPrior[i] = texPriority; }
      OpenGL.gl.PrioritizeTextures(texObjArray.Length, texObjArray, texPrior);

      // texture uploading
      int tex = 0;
      for (int u = 0; u < uTile.tileCount; u++) {
        int width = uTile.tileSize[u];
        for (int v = 0; v < vTile.tileCount; v++) {
          int height = vTile.tileSize[v];
          // tex runs row-major over v, so with 3 v-tiles tile [1,2] gets texObjArray[5].
          texObjArrayTile[u, v] = texObjArray[tex];
          OpenGL.gl.BindTexture(GL.GL_TEXTURE_2D, texObjArray[tex]);
          //  magnification filter function: GL.GL_NEAREST GL.GL_LINEAR
          //  minification  filter function: GL.GL_NEAREST GL.GL_LINEAR
          //    GL_NEAREST_MIPMAP_NEAREST GL_LINEAR_MIPMAP_NEAREST
          //    GL_NEAREST_MIPMAP_LINEAR  GL_LINEAR_MIPMAP_LINEAR
          SetOneTextureFilter();
          tex++;
          TileBuffer buf = newImgDraw.pow2TileBuffer[u, v];
          glTexImage2D(buf.texBuf, width, height, newImgDraw.channels);
        }
      }
      stopWatch.Stop();
      uploadTime = stopWatch.ElapsedMilliseconds;
    }

    /// <summary>
    /// Reapplies every filter setting to all tiles, so changes to TexMagFilter, TexIsMipMap or
    /// TexLodBias take effect; does nothing before the first upload.
    /// </summary>
    public void SetBindAllTextureFilter() {
      if ((uTile == null) || (vTile == null)) { return; }
      for (int u = 0; u < uTile.tileCount; u++) {
        for (int v = 0; v < vTile.tileCount; v++) {
          OpenGL.gl.BindTexture(GL.GL_TEXTURE_2D, texObjArrayTile[u, v]);
          SetOneTextureFilter();
        }
      }
    }

    /// <summary>
    /// Updates only the magnification filter on each tile and leaves minification and mipmap
    /// settings as they were.
    /// </summary>
    protected void SetMagTextureFilter() {
      if ((uTile == null) || (vTile == null)) { return; }
      for (int u = 0; u < uTile.tileCount; u++) {
        for (int v = 0; v < vTile.tileCount; v++) {
          OpenGL.gl.BindTexture(GL.GL_TEXTURE_2D, texObjArrayTile[u, v]);
          // magnification filter function
          if (TexMagFilter) {
            OpenGL.gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MAG_FILTER, GL.GL_LINEAR);
          } else {
            OpenGL.gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MAG_FILTER, GL.GL_NEAREST);
          }
        }
      }
    }
  }
}
