/*
 * Widens or narrows the gaps between the letters of a UI Text by shifting each glyph's vertices
 * sideways as a mesh effect. Both ModifyMesh overloads read the vertex triangle stream, hand it to
 * ModifyVertices, and rebuild the geometry from the shifted list. ModifyVertices walks the Text
 * string line by line, expects six stream vertices per character plus one skipped slot after each
 * line, moves each glyph right by its index in the line times the offset, and pulls the whole line
 * back by a share of its added width chosen by the alignment. Changing spacing marks the graphic's
 * vertices dirty so the effect runs again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	[AddComponentMenu("UI/Effects/Letter Spacing", 14)]
    public class LetterSpacing : BaseMeshEffect
    {
        [SerializeField]
        private float m_spacing = 0f;

        protected LetterSpacing()
        {}

        public float spacing
        {
            get { return m_spacing; }
            set
            {
                // Skips the redraw when the value is unchanged; otherwise dirtying the vertices
                // makes the Graphic rebuild and call ModifyMesh again.
                if (m_spacing == value)
                    return;
                m_spacing = value;
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        /// <summary>
        /// This overload copies the mesh into a stream through one VertexHelper, then writes the
        /// shifted triangles back into the same mesh with a fresh helper.
        /// </summary>
        public override void ModifyMesh(Mesh mesh)
        {
            if (!IsActive())
                return;

            var verts = new List<UIVertex>();
            using (var helper = new VertexHelper(mesh))
            {
                helper.GetUIVertexStream(verts);
            }

            ModifyVertices(verts);

            using (var helper = new VertexHelper())
            {
                helper.AddUIVertexTriangleStream(verts);
                helper.FillMesh(mesh);
            }
        }

        public void ModifyVertices(List<UIVertex> verts)
        {
            if (!IsActive())
                return;

            var text = GetComponent<Text>();
            if (text == null)
            {
                Debug.LogWarning("LetterSpacing: Missing Text component");
                return;
            }

            string[] lines = text.text.Split('\n');

            Vector3 pos;
            // Spacing is in hundredths of the font size: spacing 10 with fontSize 40 puts each
            // letter 4 units further along than the letter before it.
            float letterOffset = spacing * text.fontSize / 100f;
            // Share of each line's added width taken off all of its letters: 0 keeps the left edge
            // in place, 0.5 keeps the centre and 1 keeps the right edge.
            float alignmentFactor = 0f;
            int glyphIdx = 0;
            switch (text.alignment)
            {
                case TextAnchor.LowerLeft: // lines:> 012 \n 345
                case TextAnchor.MiddleLeft:
                case TextAnchor.UpperLeft:
                    {
                        alignmentFactor = 0f;
                        //  end result:    "012"
                        //                "345"
                        break;
                    }
                case TextAnchor.LowerCenter: // lines:  012 \n  345
                case TextAnchor.MiddleCenter:
                case TextAnchor.UpperCenter:
                    {
                        alignmentFactor = 0.5f;
                        //  end result:    " 012"
                        //                 " 345"
                        break;
                    }
                case TextAnchor.LowerRight: // lines:   012 \n   345
                case TextAnchor.MiddleRight:
                case TextAnchor.UpperRight:
                    {
                        alignmentFactor = 1f;
                        //  end result:    "  012"
                        //                 "  345"
                        break;
                    }
            }
            for (int i = 0; i < lines.Length; i++)
            {
                string line_ = lines[i];
                // offset every letter would add to the total length of the line because of letter spacing
                // multiply by alignment factor to get a left/center/right alignment
                float lineOffset = ((line_.Length - 1) * letterOffset) * alignmentFactor;

                for (int c = 0; c < line_.Length; c++)
                {
                    // The triangle stream holds six consecutive vertices per glyph, two triangles.
                    var index_utf16_x0 = ((glyphIdx * 6) + 0);
                    var index_utf16_x1 = ((glyphIdx * 6) + 1);
                    var index_utf16_x2 = ((glyphIdx * 6) + 2);
                    var index_utf16_x3 = ((glyphIdx * 6) + 3);
                    var index_utf16_x4 = ((glyphIdx * 6) + 4);
                    var index_utf16_x5 = ((glyphIdx * 6) + 5);
                    // Stops at the first glyph lacking six vertices, leaving later glyphs
                    // unmoved.
                    if (index_utf16_x5 > verts.Count - 1)
                    {
                        return;
                    }
                    UIVertex v_utf16_x0 = verts[index_utf16_x0];
                    UIVertex v_utf16_x1 = verts[index_utf16_x1];
                    UIVertex v_utf16_x2 = verts[index_utf16_x2];
                    UIVertex v_utf16_x3 = verts[index_utf16_x3];
                    UIVertex v_utf16_x4 = verts[index_utf16_x4];
                    UIVertex v_utf16_x5 = verts[index_utf16_x5];

                    // c restarts at 0 on each line, so the first letter of a line moves only by
                    // -lineOffset.
                    pos = Vector3.right * ((letterOffset * c) - lineOffset); // position to offset letter by

                    v_utf16_x0.position += pos;
                    v_utf16_x1.position += pos;
                    v_utf16_x2.position += pos;
                    v_utf16_x3.position += pos;
                    v_utf16_x4.position += pos;
                    v_utf16_x5.position += pos;
                    verts[index_utf16_x0] = v_utf16_x0;
                    verts[index_utf16_x1] = v_utf16_x1;
                    verts[index_utf16_x2] = v_utf16_x2;
                    verts[index_utf16_x3] = v_utf16_x3;
                    verts[index_utf16_x4] = v_utf16_x4;
                    verts[index_utf16_x5] = v_utf16_x5;
                    glyphIdx++;
                }
                glyphIdx++; // skip character representing newline
            }
        }

		/// <summary>
		/// This overload clears the helper and re-adds the shifted list as a triangle stream, two
		/// triangles from each six vertices.
		/// </summary>
		public override void ModifyMesh(VertexHelper vh){
			if (!IsActive())
				return;

			var verts = new List<UIVertex>();
			vh.GetUIVertexStream(verts);

			ModifyVertices(verts);

			vh.Clear();
			vh.AddUIVertexTriangleStream(verts);
		}
	}
}
