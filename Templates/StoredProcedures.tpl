{{~ comment = "--" ~}}
{{ include 'Header.tpl' }}
{{~ include 'Include/Macros.tpl' ~}}
{{~ setting = Project.Setting ~}}
{{~ for t in Project.Database.AvailableTables ~}}
{{~ columns = t.AvailableColumns ~}}
{{~ if t.GenerateSelectAllSP ~}}
{{~ sp = sp_name setting t setting.SelectAllSPName ~}}

IF OBJECT_ID('[{{ t.Owner }}].[{{ sp }}]') IS NOT NULL DROP PROCEDURE [{{ t.Owner }}].[{{ sp }}]
GO
CREATE PROCEDURE [{{ t.Owner }}].[{{ sp }}]
AS
	SELECT {{ for c in columns }}{{ if !for.first }}, {{ end }}[{{ c.Name }}]{{ end }}
	FROM {{ t.FullName }}
GO
{{~ end ~}}
{{~ if t.GenerateSelectBySP && t.PrimaryKeysCount > 0 ~}}
{{~ sp = sp_name setting t setting.SelectByPKsSPName ~}}

IF OBJECT_ID('[{{ t.Owner }}].[{{ sp }}]') IS NOT NULL DROP PROCEDURE [{{ t.Owner }}].[{{ sp }}]
GO
CREATE PROCEDURE [{{ t.Owner }}].[{{ sp }}]
	{{ for c in t.PrimaryKeyColumns }}{{ if !for.first }}, {{ end }}{{ c.SqlParamName }} {{ c.SqlTypeNameWithLength }}{{ end }}
AS
	SELECT {{ for c in columns }}{{ if !for.first }}, {{ end }}[{{ c.Name }}]{{ end }}
	FROM {{ t.FullName }}
	WHERE {{ for c in t.PrimaryKeyColumns }}{{ if !for.first }} AND {{ end }}[{{ c.Name }}] = {{ c.SqlParamName }}{{ end }}
GO
{{~ end ~}}
{{~ if t.GenerateSelectBySP ~}}
{{~ for f in t.ForeignKeys ~}}
{{~ if !f.IsExcluded ~}}
{{~ sp = sp_name setting t (setting.SelectBySPName + f.CodeName) ~}}

IF OBJECT_ID('[{{ t.Owner }}].[{{ sp }}]') IS NOT NULL DROP PROCEDURE [{{ t.Owner }}].[{{ sp }}]
GO
CREATE PROCEDURE [{{ t.Owner }}].[{{ sp }}]
	{{ f.SqlParamName }} {{ f.SqlTypeNameWithLength }}
AS
	SELECT {{ for c in columns }}{{ if !for.first }}, {{ end }}[{{ c.Name }}]{{ end }}
	FROM {{ t.FullName }}
	WHERE [{{ f.Name }}] = {{ f.SqlParamName }}
GO
{{~ end ~}}
{{~ end ~}}
{{~ end ~}}
{{~ if t.GenerateInsertSP ~}}
{{~ sp = sp_name setting t setting.InsertSPName ~}}

IF OBJECT_ID('[{{ t.Owner }}].[{{ sp }}]') IS NOT NULL DROP PROCEDURE [{{ t.Owner }}].[{{ sp }}]
GO
CREATE PROCEDURE [{{ t.Owner }}].[{{ sp }}]
	{{ for c in t.WritableColumns }}{{ if !for.first }}, {{ end }}{{ c.SqlParamName }} {{ c.SqlTypeNameWithLength }}{{ end }}
AS
	INSERT INTO {{ t.FullName }} ({{ for c in t.WritableColumns }}{{ if !for.first }}, {{ end }}[{{ c.Name }}]{{ end }})
	VALUES ({{ for c in t.WritableColumns }}{{ if !for.first }}, {{ end }}{{ c.SqlParamName }}{{ end }})
	{{~ if t.HasIdentityColumn && !t.IdentityColumn.IsExcluded ~}}
	SELECT CAST(SCOPE_IDENTITY() AS {{ t.IdentityColumn.SqlTypeNameWithLength }})
	{{~ end ~}}
GO
{{~ end ~}}
{{~ if t.GenerateUpdateSP && t.PrimaryKeysCount > 0 && (t.UpdatableColumns | array.size) > 0 ~}}
{{~ sp = sp_name setting t setting.UpdateSPName ~}}

IF OBJECT_ID('[{{ t.Owner }}].[{{ sp }}]') IS NOT NULL DROP PROCEDURE [{{ t.Owner }}].[{{ sp }}]
GO
CREATE PROCEDURE [{{ t.Owner }}].[{{ sp }}]
	{{ for c in t.UpdateParamColumns }}{{ if !for.first }}, {{ end }}{{ c.SqlParamName }} {{ c.SqlTypeNameWithLength }}{{ end }}
AS
	UPDATE {{ t.FullName }}
	SET {{ for c in t.UpdatableColumns }}{{ if !for.first }}, {{ end }}[{{ c.Name }}] = {{ c.SqlParamName }}{{ end }}
	WHERE {{ for c in t.PrimaryKeyColumns }}{{ if !for.first }} AND {{ end }}[{{ c.Name }}] = {{ c.SqlParamName }}{{ end }}
GO
{{~ end ~}}
{{~ if t.GenerateDeleteSP && t.PrimaryKeysCount > 0 ~}}
{{~ sp = sp_name setting t setting.DeleteSPName ~}}

IF OBJECT_ID('[{{ t.Owner }}].[{{ sp }}]') IS NOT NULL DROP PROCEDURE [{{ t.Owner }}].[{{ sp }}]
GO
CREATE PROCEDURE [{{ t.Owner }}].[{{ sp }}]
	{{ for c in t.PrimaryKeyColumns }}{{ if !for.first }}, {{ end }}{{ c.SqlParamName }} {{ c.SqlTypeNameWithLength }}{{ end }}
AS
	DELETE FROM {{ t.FullName }}
	WHERE {{ for c in t.PrimaryKeyColumns }}{{ if !for.first }} AND {{ end }}[{{ c.Name }}] = {{ c.SqlParamName }}{{ end }}
GO
{{~ end ~}}
{{~ end ~}}
{{~ for v in Project.Database.AvailableViews ~}}
{{~ if v.GenerateSelectAllSP ~}}
{{~ sp = sp_name setting v setting.SelectAllSPName ~}}

IF OBJECT_ID('[{{ v.Owner }}].[{{ sp }}]') IS NOT NULL DROP PROCEDURE [{{ v.Owner }}].[{{ sp }}]
GO
CREATE PROCEDURE [{{ v.Owner }}].[{{ sp }}]
AS
	SELECT {{ for c in v.AvailableColumns }}{{ if !for.first }}, {{ end }}[{{ c.Name }}]{{ end }}
	FROM {{ v.FullName }}
GO
{{~ end ~}}
{{~ end ~}}
