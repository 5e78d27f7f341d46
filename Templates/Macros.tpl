{{~ # Functions shared by the templates. ~}}
{{~ func sp_name(setting, table, name)
  ret setting.SPPrefix + table.CodeName + "_" + name
end ~}}
{{~ func cs_type(c)
  if c.IsNullable && c.CSharpTypeName != "string" && c.CSharpTypeName != "byte[]" && c.CSharpTypeName != "object"
    ret c.CSharpTypeName + "?"
  end
  ret c.CSharpTypeName
end ~}}
{{~ func vb_type(c)
  if c.IsNullable && c.VBNetTypeName != "String" && c.VBNetTypeName != "Byte()" && c.VBNetTypeName != "Object"
    ret "Nullable(Of " + c.VBNetTypeName + ")"
  end
  ret c.VBNetTypeName
end ~}}
