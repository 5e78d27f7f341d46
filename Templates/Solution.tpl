
Microsoft Visual Studio Solution File, Format Version 12.00
# Visual Studio Version 17
{{~ vb = Setting.DotNetLanguage == "VisualBasic" ~}}
{{~ projects = [[Setting.BELNamespace, Setting.BELGuid], [Setting.DALNamespace, Setting.DALGuid], [Setting.BLLNamespace, Setting.BLLGuid]] ~}}
{{~ if Setting.GenWinUI; projects = projects | array.add [Setting.WinUINamespace, Setting.WinUIGuid]; end ~}}
{{~ for p in projects ~}}
Project("{{ vb ? "{778DAE3C-4631-46EA-AA77-85C1314464D9}" : "{9A19103F-16F7-4668-BE54-9A1E7A4F7556}" }}") = "{{ p[0] }}", "{{ p[0] }}\{{ p[0] }}{{ vb ? ".vbproj" : ".csproj" }}", "{{ p[1] }}"
EndProject
{{~ end ~}}
Global
	GlobalSection(SolutionConfigurationPlatforms) = preSolution
		Debug|Any CPU = Debug|Any CPU
		Release|Any CPU = Release|Any CPU
	EndGlobalSection
	GlobalSection(ProjectConfigurationPlatforms) = postSolution
		{{~ for p in projects ~}}
		{{ p[1] }}.Debug|Any CPU.ActiveCfg = Debug|Any CPU
		{{ p[1] }}.Debug|Any CPU.Build.0 = Debug|Any CPU
		{{ p[1] }}.Release|Any CPU.ActiveCfg = Release|Any CPU
		{{ p[1] }}.Release|Any CPU.Build.0 = Release|Any CPU
		{{~ end ~}}
	EndGlobalSection
EndGlobal
