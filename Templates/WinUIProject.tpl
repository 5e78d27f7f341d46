{{~ vb = Project.Setting.DotNetLanguage == "VisualBasic"; ext = vb ? ".vbproj" : ".csproj" ~}}
<Project Sdk="Microsoft.NET.Sdk">
  <PropertyGroup>
    <OutputType>WinExe</OutputType>
    <!-- VB.NET puts RootNamespace before every namespace: its files name theirs in full. -->
    <RootNamespace>{{ if !vb }}{{ Project.Setting.RootNamespace }}.{{ Project.Setting.WinUINamespace }}{{ end }}</RootNamespace>
    <AssemblyName>{{ Project.Setting.RootNamespace }}.{{ Project.Setting.WinUINamespace }}</AssemblyName>
    <ApplicationManifest>app.manifest</ApplicationManifest>
    <StartupObject>{{ Project.Setting.RootNamespace }}.{{ Project.Setting.WinUINamespace }}.Program</StartupObject>
  </PropertyGroup>
  <ItemGroup>
    <Reference Include="System.Configuration" />
    <Reference Include="System.Windows.Forms" />
    <ProjectReference Include="..\{{ Project.Setting.BELNamespace }}\{{ Project.Setting.BELNamespace }}{{ ext }}" />
    <ProjectReference Include="..\{{ Project.Setting.BLLNamespace }}\{{ Project.Setting.BLLNamespace }}{{ ext }}" />
  </ItemGroup>
</Project>
