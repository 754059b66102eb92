/*
 * A DataColumn extended with an integer ShowOrder, default 0, and two string lists, SizeId and
 * SizeName, each starting empty; the setters replace a list outright and accept null.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace EldaLor.BaseModule
{
    public class MatrixColumn : DataColumn
    {
        public MatrixColumn() : base() { }
        public MatrixColumn(string columnName, Type datatype) : base(columnName, datatype) {}

        int _showorder = 0;
        public int ShowOrder
        {
            get { return _showorder; }
            set { _showorder = value; }
        }

        List<string> _sizeid = new List<string>();
        public List<string> SizeId
        {
            get { return _sizeid; }
            set { _sizeid = value; }
        }

        List<string> _sizename = new List<string>();
        public List<string> SizeName
        {
            get { return _sizename; }
            set { _sizename = value; }
        }

    }
}
