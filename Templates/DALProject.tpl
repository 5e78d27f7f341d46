{{~ vb = Project.Setting.DotNetLanguage == "VisualBasic"; ext = vb ? ".vbproj" : ".csproj" ~}}
<Project Sdk="Microsoft.NET.Sdk">
  <PropertyGroup>
    <!-- VB.NET puts RootNamespace before every namespace: its files name theirs in full. -->
    <RootNamespace>{{ if !vb }}{{ Project.Setting.RootNamespace }}.{{ Project.Setting.DALNamespace }}{{ end }}</RootNamespace>
    <AssemblyName>{{ Project.Setting.RootNamespace }}.{{ Project.Setting.DALNamespace }}</AssemblyName>
  </PropertyGroup>
  <ItemGroup>
    <Reference Include="System.Configuration" />
    <ProjectReference Include="..\{{ Project.Setting.BELNamespace }}\{{ Project.Setting.BELNamespace }}{{ ext }}" />
  </ItemGroup>
</Project>
