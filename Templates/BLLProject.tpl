{{~ vb = Project.Setting.DotNetLanguage == "VisualBasic"; ext = vb ? ".vbproj" : ".csproj" ~}}
<Project Sdk="Microsoft.NET.Sdk">
  <PropertyGroup>
    <!-- VB.NET puts RootNamespace before every namespace: its files name theirs in full. -->
    <RootNamespace>{{ if !vb }}{{ Project.Setting.RootNamespace }}.{{ Project.Setting.BLLNamespace }}{{ end }}</RootNamespace>
    <AssemblyName>{{ Project.Setting.RootNamespace }}.{{ Project.Setting.BLLNamespace }}</AssemblyName>
  </PropertyGroup>
  <ItemGroup>
    <ProjectReference Include="..\{{ Project.Setting.BELNamespace }}\{{ Project.Setting.BELNamespace }}{{ ext }}" />
    <ProjectReference Include="..\{{ Project.Setting.DALNamespace }}\{{ Project.Setting.DALNamespace }}{{ ext }}" />
  </ItemGroup>
</Project>
