<Project Sdk="Microsoft.NET.Sdk">
  <PropertyGroup>
    <OutputType>WinExe</OutputType>
    <RootNamespace>{{ Project.Setting.RootNamespace }}.{{ Project.Setting.WinUINamespace }}</RootNamespace>
    <AssemblyName>{{ Project.Setting.RootNamespace }}.{{ Project.Setting.WinUINamespace }}</AssemblyName>
    <ApplicationManifest>app.manifest</ApplicationManifest>
  </PropertyGroup>
  <ItemGroup>
    <Reference Include="System.Configuration" />
    <Reference Include="System.Windows.Forms" />
    <ProjectReference Include="..\{{ Project.Setting.BELNamespace }}\{{ Project.Setting.BELNamespace }}.csproj" />
    <ProjectReference Include="..\{{ Project.Setting.BLLNamespace }}\{{ Project.Setting.BLLNamespace }}.csproj" />
  </ItemGroup>
</Project>
