<?xml version="1.0" encoding="utf-8"?>
<configuration>
  <connectionStrings>
    <add name="{{ Setting.Name | html.escape }}" connectionString="{{ Setting.ConnectionString | html.escape }}" providerName="System.Data.SqlClient" />
  </connectionStrings>
  <startup>
    <supportedRuntime version="v4.0" sku=".NETFramework,Version=v4.8" />
  </startup>
</configuration>
