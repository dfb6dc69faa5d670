/*
 * Rasterizes triangle meshes into a grid of columns holding height spans. The intended order is
 * Build, then SetMeshes, then ProcessTriangleRange called repeatedly until it returns false. Build
 * sizes the grid from the union of the given bounds, snapped outward to whole cells. Each triangle
 * is clipped against every cell square under its XZ footprint, and each surviving piece becomes a
 * span covering that piece's y range. Spans with a negative region are kept only where their cell
 * box touches one of the build bounds. After the last triangle, two filters run over every column.
 */
namespace Navigation
{
    using UnityEngine;
    using System.Collections.Generic;

    [System.Serializable]
    class NavigationGrid : ScriptableObject
    {
        /// <summary>
        /// Unity does not serialize these private fields because they lack SerializeField, so only
        /// tile survives serialization.
        /// </summary>
        List<Bounds> _bounds;
        float cs, ch;
        List<ColliderMesh> _sources;
        int tnc;

        [SerializeField]
        CellGrid tile;

        public NavigationGrid()
        {
        }

        public void Build(List<Bounds> bounds, float cellSize, float cellHeight)
        {
            this._bounds=bounds;        
            // If the list is empty, this zero-size box at the origin is used, which gives bmin
            // equal to bmax at zero and a grid one cell wide and one cell deep.
            Bounds bounds_total=new Bounds();

            if (_bounds.Count>0)
            {
                bounds_total=_bounds[0];
                for (int i=1; i<_bounds.Count; i++)
                {
                    bounds_total.Encapsulate(_bounds[i]);
                }
            }
            Vector3 bmin=ceilXZ(bounds_total.min, cellSize, true);
            Vector3 bmax=ceilXZ(bounds_total.max, cellSize, false);

            // Widening a zero extent by one cell keeps the grid at least one column wide in each
            // direction.
            if (bmax.x-bmin.x==0)
            {
                bmax.x+=cellSize;
            }
            if (bmax.z-bmin.z==0)
            {
                bmax.z+=cellSize;
            }

            tile=new CellGrid(bmin, bmax, cellSize);

            this.cs=cellSize;
            this.ch=cellHeight;
        }

        /// <summary>
        /// Stores the meshes and returns the total triangle count, which is the range of triangle
        /// indices that ProcessTriangleRange accepts.
        /// </summary>
        public int SetMeshes(List<ColliderMesh> regions)
        {
            this._sources=regions;
            tnc=0;
            for (int i=0; i<_sources.Count; i++)
            {
                tnc+=_sources[i].tris.Length/3;
            }
            return tnc;
        }

        /// <summary>
        /// Indices run across all meshes in order. With meshes of 4 and 6 triangles, start 3 and
        /// count 3 processes mesh 0 triangle 3, then mesh 1 triangles 0 and 1.
        /// </summary>
        public bool ProcessTriangleRange(int start, int count)
        {
            int i=start;
            int max=start+count;

            for (int j=0; j<_sources.Count; j++)
            {
                int l=_sources[j].tris.Length/3;
                while (i<max && i<l)
                {
                    AddTile(_sources[j], i++);
                }
                // The range ended inside this mesh, so work remains. The method returns before the
                // filters run.
                if (i<l)
                {
                    return true;
                }
                // Shifts both the cursor and the end of the range into the next mesh's local
                // indices.
                i-=l;
                max-=l;
            }

            // This point is reached only when the range runs past the last triangle. The filters
            // therefore run once, after every span has been added.
            for (int x=0; x<tile.columns.GetWidth(); x++)
            {
                for (int z=0; z<tile.columns.GetDepth(); z++)
                {
                    if (tile.columns.GetColumn(x, z)!=null)
                    {
                        tile.columns.GetColumn(x, z).FilterLowHangingWalkableObstacles(ch);
                    }
                }
            }

            for (int x=0; x<tile.columns.GetWidth(); x++)
            {
                for (int z=0; z<tile.columns.GetDepth(); z++)
                {
                    if (tile.columns.GetColumn(x, z)!=null)
                    {
                        tile.columns.GetColumn(x, z).FilterLedgeSpans(ch);
                    }
                }
            }

            return false;
        }

        public List<ColliderMesh> GetMeshes()
        {
            return tile.GetSources();
        }

        public CellGrid GetGrid()
        {
            return tile;
        }

        /// <summary>
        /// Snaps the triangle's XZ bounding box to cell lines, clips the triangle into per-cell
        /// spans, and merges each span into the matching grid column.
        /// </summary>
        void AddTile(ColliderMesh rg, int tri)
        {
            int tri_o=tri*3;
            Vector3 tv0=rg.Vertices[rg.tris[tri_o+0]];
            Vector3 tv1=rg.Vertices[rg.tris[tri_o+1]];
            Vector3 tv2=rg.Vertices[rg.tris[tri_o+2]];

            bool walkable=rg.areas[tri];
            int tag=rg.area_tag[tri];
            float xmin=Mathf.Min(tv0.x, Mathf.Min(tv1.x, tv2.x));
            float zmin=Mathf.Min(tv0.z, Mathf.Min(tv1.z, tv2.z));
            float xmax=Mathf.Max(tv0.x, Mathf.Max(tv1.x, tv2.x));
            float zmax=Mathf.Max(tv0.z, Mathf.Max(tv1.z, tv2.z));
            Vector3 vmin=ceilXZ(new Vector3(xmin, 0, zmin), cs, true);
            Vector3 vmax=ceilXZ(new Vector3(xmax, 0, zmax), cs, false);

            // A triangle whose x values all lie on one cell line, such as xmin = xmax = 1.0, snaps
            // to a zero-width box. It is widened to one cell here so that DividePoly still makes a
            // column for it.
            if ((vmax.x-vmin.x)==0)
            {
                vmax.x+=cs;
            }
            if ((vmax.z-vmin.z)==0)
            {
                vmax.z+=cs;
            }

            Vector3[] p=new Vector3[3];

            p[0]=tv0;
            p[1]=tv1;
            p[2]=tv2;

            ColumnGrid cells=DividePoly(vmin, vmax, p, walkable, tag);

            for (int x=0; x<cells.GetWidth(); x++)
            {
                for (int z=0; z<cells.GetDepth(); z++)
                {
                    HeightSpan span=cells.GetSpan(x, z);
                    if (span==null)
                    {
                        continue;
                    }

                    // Converts the cell offset of the triangle's box into a grid index. For
                    // example, with tile.min.x = -2, vmin.x = 1 and cs = 0.5, the index is 6 + x.
                    // Rounding absorbs floating-point error in the division.
                    int gx=(int)System.Math.Round((vmin.x-tile.min.x)/cs+x);
                    int gz=(int)System.Math.Round((vmin.z-tile.min.z)/cs+z);

                    // Cells that fall outside the grid are dropped.
                    if (gx<0 || gx>=tile.columns.GetWidth() || gz<0 || gz>=tile.columns.GetDepth())
                    {
                        continue;
                    }

                    // Spans with a non-negative region are always kept. Spans with a negative
                    // region are kept only if the cell box intersects at least one build bound.
                    if (span.region>=0)
                    {
                        Column column=tile.columns.GetColumn(gx, gz);
                        if (column==null)
                        {
                            column=new Column();
                            tile.columns.SetColumn(gx, gz, column);
                        }
                        column.AddSpan(span);
                    }
                    else
                    {
                        Bounds cellBounds=new Bounds(
                            new Vector3(vmin.x+x*cs+0.5f*cs, span.min+(span.max-span.min)/2f, vmin.z+z*cs+0.5f*cs),
                            new Vector3(cs, span.max-span.min, cs));

                        for (int i=0; i<_bounds.Count; i++)
                        {
                            if (_bounds[i].Intersects(cellBounds))
                            {
                                Column column=tile.columns.GetColumn(gx, gz);
                                if (column==null)
                                {
                                    column=new Column();
                                    tile.columns.SetColumn(gx, gz, column);
                                }
                                column.AddSpan(span);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When isRound is true, the point snaps down to a cell line. Otherwise it snaps up. For
        /// example, with cellSize 0.5, x = 1.3 gives 1.0 when rounding down and 1.5 when rounding
        /// up. The y value is left as it is.
        /// </summary>
        Vector3 ceilXZ(Vector3 v, float cellSize, bool isRound)
        {
            if (isRound)
            {
                v.x=Mathf.Floor(v.x/cellSize)*cellSize;
                v.z=Mathf.Floor(v.z/cellSize)*cellSize;
            }
            else
            {
                v.x=(float)System.Math.Ceiling(v.x/cellSize)*cellSize;
                v.z=(float)System.Math.Ceiling(v.z/cellSize)*cellSize;
            }
            return v;
        }

        ColumnGrid DividePoly(Vector3 oMin, Vector3 oMax, Vector3[] poly, bool walkable, int region)
        {
            // The extent is a whole number of cells, and rounding guards against float error. For
            // example, vmin.x = 1.0, vmax.x = 2.5 and cs = 0.5 give 3 columns.
            int c_x=(int)System.Math.Round((oMax.x-oMin.x)/cs);
            int c_z=(int)System.Math.Round((oMax.z-oMin.z)/cs);

            ColumnGrid cells=new ColumnGrid(c_x, c_z);

            for (int x=0; x<c_x; x++)
            {
                for (int z=0; z<c_z; z++)
                {
                    HeightSpan span=GetOutlines(oMin.x+x*cs, oMin.z+z*cs, poly, walkable, region);

                    cells.SetSpan(x, z, span);
                }
            }
            return cells;
        }

        HeightSpan GetOutlines(float xPoint, float zPoint, Vector3[] poly, bool walkable, int region)
        {
            // Clipping a triangle by four lines adds at most one vertex per line, so at most seven
            // vertices result. The two buffers alternate between input and output.
            Vector3[] out1=new Vector3[48];
            Vector3[] out2=new Vector3[48];

            int outvert=3;

            // The four clips keep the parts where z >= zPoint, z <= zPoint + cs, x >= xPoint and x
            // <= xPoint + cs. The final polygon ends up in out2. Fewer than three vertices means
            // the triangle misses this cell.
            outvert=DivideByLine(poly, out1, outvert, 0, 1, -zPoint);
            if (outvert<3)
            {
                return null;
            }
            outvert=DivideByLine(out1, out2, outvert, 0, -1, zPoint+cs);
            if (outvert<3)
            {
                return null;
            }
            outvert=DivideByLine(out2, out1, outvert, 1, 0, -xPoint);
            if (outvert<3)
            {
                return null;
            }
            outvert=DivideByLine(out1, out2, outvert, -1, 0, xPoint+cs);
            if (outvert<3)
            {
                return null;
            }

            // The span covers the lowest to highest y of the clipped polygon.
            HeightSpan span=new HeightSpan();
            span.min=out2[0].y;
            span.max=out2[0].y;
            span.cellSize=cs;

            for (int i=1; i<outvert; i++)
            {
                span.min=System.Math.Min(span.min, out2[i].y);
                span.max=System.Math.Max(span.max, out2[i].y);
            }

            span.walkable=walkable;
            span.region=region;

            return span;
        }

        /// <summary>
        /// Clips the polygon against the half-plane a*x + b*z + c &gt;= 0 by walking each edge from
        /// prev to cur. It emits the crossing point when the edge changes side and the current
        /// vertex when that vertex is inside. The method returns the new vertex count.
        /// </summary>
        int DivideByLine(Vector3[] dData, Vector3[] oData, int count, float xLineVec, float zLineVec, float borderCoords)
        {
            // Only the first count entries are filled and read.
            float[] data=new float[dData.Length];

            for (int i=0; i<count; i++)
            {
                data[i]=xLineVec*dData[i].x+zLineVec*dData[i].z+borderCoords;
            }

            int outpos=0;

            int prev=count-1;
            for (int cur=0; cur<count; cur++)
            {
                bool prevInside=(data[prev]>=0);
                bool curInside=(data[cur]>=0);

                if (prevInside!=curInside)
                {
                    // This is the fraction along the edge where the signed distance reaches zero.
                    // For example, distances 2 and -1 give s = 2/3.
                    float s=data[prev]/(data[prev]-data[cur]);
                    oData[outpos++]=dData[prev]+(dData[cur]-dData[prev])*s;
                }

                if (curInside)
                {
                    oData[outpos++]=dData[cur];
                }

                prev=cur;
            }

            return outpos;
        }
    }
}
